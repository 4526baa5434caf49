/*
 * Plays the splash animation frame by frame once mStarted is set. After Duration seconds it hides
 * the image and starts the version check.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class UISplash : MonoBehaviour
{
    public Image SplashImage;
    public int FrameRate = 30;
    public int StartFrame;
    public int EndFrame = 60;
    public float Duration = 3;

    private float mFrameTime;
    private int mCurrentFrame;
    private bool mStarted;
    private float mLastTime;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        if (mStarted)
        {
            mFrameTime += Time.deltaTime;
            mLastTime += Time.deltaTime;

            // With FrameRate 30 a frame lasts about 0.033 s, so the default 3 s gives about 90
            // steps. Sprites load only up to EndFrame 60, so the last one stays on screen. A
            // FrameRate of zero makes the step infinite.
            if (mFrameTime > 1.0f / FrameRate)
            {
                mCurrentFrame++;
                if (mCurrentFrame <= EndFrame )
                {
                    SplashImage.sprite = Resources.Load<Sprite>("Textures/Splash/" + GetFrameName(mCurrentFrame));
                }

                mFrameTime = 0;
            }

            if (mLastTime >= Duration)
            {
                mStarted = false;
                SplashImage.gameObject.SetActive(false);

                MonoSingleton<VersionManager>.GetInstance().StartCheckVersion();
            }
        }
    }

    private string GetFrameName(int index)
    {
        // Pads the number to two digits: 5 gives Finger05, 12 gives Finger12.
        if (index < 10)
            return string.Format("Finger0{0}", index);
        return string.Format("Finger{0}", index);
    }
}
