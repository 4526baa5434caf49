/*
 * Flies a UI point in two tweens. SetTarget raises the given position by 500 on y and moves the
 * point to the matching UI spot over 0.5 s. SecondMove then flies it to the target's position over
 * 1 s. Complete counts it, destroys it and broadcasts the carried value.
 */
using UnityEngine;
using DG.Tweening;
using Common.Tools;
using Common.Base;

public class FlyingExpPoint : MonoBehaviour {

    GameObject mGameObjectHandle;
    Vector3 middleVec;

    GameObject mFlyingTarget;
    int carryValue;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetTarget(Vector3 vector3,GameObject mTarget,int v)
    {
        Vector3 v1 = vector3;
        v1.y = v1.y + 500;
        mGameObjectHandle = GameObject.Find("GameObjectHandle");
        
        middleVec = Util.GetAttachmentUIPosition(v1,0,mGameObjectHandle);
        transform.DOLocalMove(middleVec, 0.5f).OnComplete(SecondMove);

        mFlyingTarget = mTarget;
        carryValue = v;
    }

    void SecondMove()
    {
        transform.DOMove(mFlyingTarget.transform.position, 1f).OnComplete(Complete);
    }


    void Complete()
    {
        MonoSceneSingleton<FlyingExpPointControler>.GetInstance().destroyNum++;
        Destroy(gameObject);
        Messenger.Broadcast<int>("FlYING_EXP_POINT_DESTROY", carryValue);
    }
}
