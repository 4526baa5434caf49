/*
 * Drives the loading screen: it picks a language-specific logo, rotates random help tips on a
 * timer, and shows a progress bar while the next scene named by GSceneManager loads
 * asynchronously. The scene is held back from activating until the bar reaches 100%. At that point
 * the tip timer is removed and activation is allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Common.Base;

public class UILoading : MonoBehaviour
{
    public Image ImgLogo;
    public Slider slider;
    public Text ProcessText;
	public Text txtTips;
    
	private string nextSceneName;
    private uint mTimerId = 0;
	private List<int> mList;

    public PvPLoadingCanvas MPvPLoadingCanvas;

    void Awake()
    {
        ELanguage mCurLan = (ELanguage)Enum.Parse(typeof(ELanguage), PlayerPrefs.GetString("language"));

        // Both Chinese variants share one logo; every other language gets the other.
        if (mCurLan == ELanguage.CHINESE || mCurLan == ELanguage.CHINESE_TW)
        {
            ImgLogo.sprite = Resources.Load<Sprite>("Textures/Logo_yxjy02");
        }
        else
        {
            ImgLogo.sprite = Resources.Load<Sprite>("Textures/Logo_yxjy01");
        }
    }

    void Start()
    {
        txtTips.text = string.Empty;

        Resources.UnloadUnusedAssets();
        GC.Collect();

        // Tip text IDs 10010 through 10070, 61 entries. OnTimer removes each one it shows, so no
        // tip repeats.
        mList = new List<int>();
        for (int i = 0; i <= 60; i++)
        {
            mList.Add(10010 + i);
        }

        if (mTimerId == 0)
        {
            // The guard keeps a second Start call from adding another timer; the coroutine removes
            // it at the end.
            mTimerId = TimerManager.AddTimer(0, 3000, OnTimer);
        }

        LoadingScene(GSceneManager.GetInstance().loadingSceneName);

        // The PvP panel opens only for ATTACK_PVP entries whose target is neither the map scene
        // nor the main scene.
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP && GSceneManager.GetInstance().loadingSceneName != "map" && GSceneManager.GetInstance().loadingSceneName != GlobalConfig.GetInstance().MainSceneName)
        {
            MPvPLoadingCanvas.OpenPanel();
        }
        else
        {
            MPvPLoadingCanvas.gameObject.SetActive(false);
        }
    }

    private void OnTimer()
    {
        int index = RandomControler.GetInstance().GetARandomValue(0, mList.Count - 1);
		int num = mList[index];
		mList.RemoveAt(index);
        txtTips.text = TableDataManager.GetInstance().rawTextTable.GetString(num, "helpremarks");
    }

	public void LoadingScene(string sceneName)
    {
        nextSceneName = sceneName;
        StartCoroutine(LoadingStart());
    }

    private float displayProgress = 0;
    private float toProgress = 0;
    public float speed1 = 0.01f;
    public float speed2 = 0.03f;
    private AsyncOperation op;
    IEnumerator LoadingStart()
    {
        op = Application.LoadLevelAsync(nextSceneName);
        // Unity keeps progress at 0.9 while activation is disallowed, which is why the checks
        // below compare against 0.89.
        op.allowSceneActivation = false;
        if (op.progress < 0.89f)
        {
            // Phase one: move the bar by speed1 per frame up to 0.85, leaving early once the real
            // load passes 0.89. With 0.01 this takes up to 85 frames.
            while (displayProgress < 0.85f)
            {
                displayProgress += speed1;
                if (op.progress > 0.89f)
                {
                    break;
                }
                slider.value = displayProgress;
                int showNumber = Mathf.FloorToInt(displayProgress * 100);
                // displayProgress can overshoot 1, for example reaching 1.02, so the shown number
                // is capped at 100.
                showNumber = showNumber > 100 ? 100 : showNumber;
                ProcessText.text = showNumber.ToString() + "%";
                yield return new WaitForEndOfFrame();
            }
        }
        // Phase two: fill to 100% at speed2 per frame whatever the real progress; from 0.85 with
        // 0.03 this takes about five frames.
        toProgress = 1;
        while (displayProgress < toProgress)
        {
            displayProgress += speed2;
            slider.value = displayProgress;
            int showNumber = Mathf.FloorToInt(displayProgress * 100);
            showNumber = showNumber > 100 ? 100 : showNumber;
            ProcessText.text = showNumber.ToString() + "%";
            yield return new WaitForEndOfFrame();
        }

        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
        }
        mTimerId = 0;

        if (mList != null)
        {
            mList.Clear();
            mList = null;
        }

        // Only now can the scene switch; if loading has not finished, Unity activates it once it
        // does.
        op.allowSceneActivation = true;
    } 
}
