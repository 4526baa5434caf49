using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class InitSceneCanvas : MonoBehaviour
{
    public Image imgBg;
    public Text txtDesc;

    private bool mNeedLoadObb = false;

    private int mTimes = 0;
    private string mStr;
    void Awake()
    {
#if Apk
        mNeedLoadObb = true;
#endif
    }
    void Start()
    {
        GLogger.LogInformation(1, string.Empty, string.Format("version number:{0}",Application.version));
        mStr = "loading";
        txtDesc.text = mStr;
        mTimes = 0;
        InvokeRepeating("CountDownTime", 0, 0.3f);

        
    }
    void CountDownTime()
    {
        txtDesc.text += ".";
        mTimes++;
        if(mTimes > 4)
        {
            txtDesc.text = mStr;
            mTimes = 0;
        }
    }
   

    void OnDestroy()
    {
        CancelInvoke("CountDownTime");
    }
}
