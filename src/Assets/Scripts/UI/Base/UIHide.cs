/*
 * Hides its own game object when the player touches or clicks anywhere outside it, then runs an
 * optional callback. Update polls input every frame. Touch devices and the Windows phone and store
 * players test touches, while the editors and those same Windows players test a released left
 * mouse button, so on the Windows players both checks run each frame. Every path first asks
 * UserGuideWhiteList whether this object may react, and does nothing when it says no.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIHide : MonoBehaviour
{

	/// <summary>
	/// Optional no-argument callback run right after the object is hidden; if it is null, the
	/// object is hidden and nothing else happens.
	/// </summary>
	private Callback mCallback;

	// Use this for initialization
	void Start () {
		
	}

    public void SetCallBack(Callback pCallback)
    {
        mCallback = pCallback;
    }

	// Update is called once per frame
	void Update () {

        if (Util.IsOnTouchDevice() || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            // One touch: hide only when its position is outside this object and all of its
            // children. The touch phase is not checked, so any frame with a touch outside counts.
            if (Input.touchCount == 1)          //单指点击任意点
            {
                Touch touch = Input.GetTouch(0);
                bool isPointerClick = Util.IsPointerClickUIObjectOrChild(touch.position, gameObject.transform);
                if (!isPointerClick)            //不是点击本身，关闭该Panel
                {
                    if (!UserGuideWhiteList.IfCanClick(gameObject))
                    {
                        return;
                    }

                    gameObject.SetActive(false);
                    if (mCallback != null)
                        mCallback();
                    
                }
            }
            else if (Input.touchCount > 1)   //双指点击任意点
            {
                Touch touch = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);
                bool isPointerClick =  Util.IsPointerClickUIObjectOrChild(touch.position, gameObject.transform);
                bool isPointerClick2 = Util.IsPointerClickUIObjectOrChild(touch2.position, gameObject.transform);
                // With two or more touches only the first two are tested, and the panel hides when
                // either one lands outside it.
                if (!isPointerClick || !isPointerClick2)            //不是点击本身，关闭该Panel
                {
                    if (!UserGuideWhiteList.IfCanClick(gameObject))
                    {
                        return;
                    }

                    gameObject.SetActive(false);
                    if (mCallback != null)
                        mCallback();
                }
            }
        }
		
        
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.WSAPlayerARM ||
            Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            // Mouse path: it runs on the frame the left button is released, and here the whitelist
            // check comes before the hit test, unlike the touch paths.
            if (Input.GetMouseButtonUp(0))//鼠标单击任意点
            {
                if (!UserGuideWhiteList.IfCanClick(gameObject))
                {
                    return;
                }

                bool isClicked = Util.IsPointerClickUIObjectOrChild(Input.mousePosition, gameObject.transform);
                if (!isClicked)
                {
                    gameObject.SetActive(false);
                    if(mCallback!= null)
                        mCallback();
                }
            }
        }
	}

	
}
