/*
 * Shows a millisecond countdown in the object's Text. StartCountDown sets the remaining time and
 * an optional end callback. After that, Update takes 1000 ms off at each one-second real-time
 * step, and once under one second it takes 100 ms off every 0.1 s. It fires the callback once when
 * the time drops below 100 ms and stops at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class CountDown : MonoBehaviour
{
	private float timeOut;
	private float countTime = 1.0f;
	private Text timerText;
	private long timeLeave;
	private bool switchcraft;
	private Callback mEndCallBack;


	public void StartCountDown(uint pTimeleave,Callback func = null)
	{
		countTime = 1.0f;
		timeOut = Time.realtimeSinceStartup;
		switchcraft = true;
		timeLeave = pTimeleave;
		mEndCallBack = func;
		GetComponent<Text>().text = TimerManager.FormatTimeByMS(pTimeleave);
	}

	void Start () 
	{
		timerText = GetComponent<Text>();
		if (timerText == null) {
			GLogger.LogError("Put the CountDown Component wrong position ");
		}
	}
	
	void Update () 
	{
		if (switchcraft && Time.realtimeSinceStartup > timeOut + countTime) 
		{
			timeOut = Time.realtimeSinceStartup;

			if (timeLeave < 1000){
				// The step stays at 0.1 s until StartCountDown resets it, e.g. 900, then 800, down
				// to 0.
				countTime = 0.1f;
				timeLeave -= (uint)(1000 * countTime);
			}else{
				timeLeave -= (uint)(1000 * countTime);
			}
				
			if(timeLeave < 100 && mEndCallBack != null)
			{
				// The field is cleared before the call, so the callback runs only once and can
				// start a new countdown with its own callback.
				Callback endCallBack = mEndCallBack;
				mEndCallBack = null;
				endCallBack();
			}

			if(timeLeave < 0){
				timeLeave = 0;
				switchcraft = false;
			}

			timerText.text = TimerManager.FormatTimeByMS((uint)timeLeave);
		}
	}
}
