/*
 * Scene singleton that returns the Camera on its own GameObject, found by GetComponent on the
 * first call and cached after that.
 */
using UnityEngine;
using Common.Base;

/// <summary>
/// 场景主相机（主城、战斗场景）
/// </summary>
public class MainCamera : MonoSceneSingleton<MainCamera>
{
    private Camera mCamera;

    public Camera GetCamera()
    {
        if (mCamera == null)
        {
            mCamera = GetComponent<Camera>();
        }
        return mCamera;
    }
}
