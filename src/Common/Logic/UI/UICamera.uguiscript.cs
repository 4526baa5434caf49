/*
 * Exposes the Camera on this scene singleton's GameObject, which is looked up once on wake and
 * returned by GetCamera.
 */
using UnityEngine;
using Common.Base;

public class UICamera : MonoSceneSingleton<UICamera>
{
    private Camera mCamera;

    // Use this for initialization
    void Start()
    {

    }

    protected override void OnSingletonAwake()
    {
        if (mCamera == null)
        {
            mCamera = base.gameObject.GetComponent<Camera>();
        }
    }

    public Camera GetCamera()
    {
        return mCamera;
    }
}
