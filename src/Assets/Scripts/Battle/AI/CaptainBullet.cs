/*
 * Keeps one hit-effect instance, created hidden on Awake. ShowHitEffect moves it to this bullet,
 * shows it and hides it again three seconds later.
 */
using UnityEngine;

public class CaptainBullet : MonoBehaviour
{
    public GameObject HitEffect;
    private GameObject mHitEffect;

	private void Awake()
	{
        mHitEffect = Instantiate(HitEffect, Vector3.zero, Quaternion.identity) as GameObject;
        mHitEffect.SetActive(false);
	}

	// Use this for initialization
	void Start () 
    {
	
	}

    public void ShowHitEffect()
    {
        mHitEffect.transform.position = gameObject.transform.position;
        mHitEffect.SetActive(true);
        // Invoke looks the method up by name, so HideHitEffect must keep this exact name.
        Invoke("HideHitEffect", 3);
    }

    private void HideHitEffect()
    {
        mHitEffect.SetActive(false);
    }
}
