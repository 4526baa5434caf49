/*
 * Plays the rank-change animation. OnPeerageChange records a start time, resets every tweened part
 * and starts the background spinning, and Update then drives the remaining stages from the elapsed
 * time. After 0.3 s the icon and name appear above centre at 1.2 scale. After 0.5 s they slide
 * down and shrink to 1 over 0.3 s, then the matching effect and text pop in over 0.3 s, and 2.5 s
 * later the whole object hides itself. For a call at t = 10 the object hides at about 13.6. A
 * change type of 1 selects the demotion parts, and any other value selects the promotion parts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
/// <summary>
/// 爵位变化特效
/// </summary>
public class BanneretChangedBackground : MonoBehaviour {

	//公开
	// 背景
	public GameObject BackGround;
	// 晋升（升级）
	public Image UpgradeBackGround;
	// 贬谪（降级）
	public Image DegradeBackGround;
	public Image UpgradeText;
	public Image DegradeText;
	// 爵位icon
	public AtlasImage BanneretIcon;
	// 爵位名称
	public Text BanneretName;
	// 特效GO
	public GameObject UpgradeEffect;
	public GameObject DegradeEffect;

	// Icon入场时间延时
	float mBeginTime = 0;

	// 爵位Icon是否已经出现
	bool mBanneretIconAppear = false;
	// 爵位Icon开始移动
	bool mBanneretIconStartMove = false;
	// 等待消失
	bool mWaitForHide = false;
	//开始等待时间
	float mBeginWaitForHide = 0;
	//爵位变化类型，1代表降级，2代表升级
	int mChangeType = 1;

	// 动画时间
	//爵位Icon入场的偏移值
	float mBanneretIconAppearOffset = 100.0f;
	//爵位Icon入场的延时
	float mBanneretIconAppearDelay = 0.3f;
	//爵位Icon入场的移动延时
	float mBanneretIconMoveDelay = 0.5f;
	//爵位Icon的初始大小
	float mBanneretIconScale = 1.2f;
	//爵位Icon移动时间
	float mBanneretIconMoveTime = 0.3f;
	//背景旋转结束后等待时间
	float mWaitForHideTime = 2.5f;

	void Start () {
	
		mBeginWaitForHide = Time.time;
	}
	
	void Update () {
	
		// Each stage runs once per OnPeerageChange, because its flag stays true until Reset clears
		// it. The icon and name come from the peerage that matches the player's current medal
		// count.
		if (mBanneretIconAppear == false && Time.time - mBeginTime > mBanneretIconAppearDelay) {
			// 设置爵位icon的图集
			mBanneretIconAppear = true;

			PeerageData pPeerageData = PeerageManager.GetInstance ().GetPeerageDataByCup (PlayerManager.GetInstance ().GetMoney(SourceType.Resource_Medal));
			BanneretName.text = pPeerageData.name;
			BanneretIcon.spriteName = pPeerageData.icon;
			BanneretIcon.gameObject.transform.localScale = new Vector3(mBanneretIconScale, mBanneretIconScale, mBanneretIconScale);
			Vector3 pPosition = new Vector3(0, mBanneretIconAppearOffset, 0);
			BanneretIcon.gameObject.transform.localPosition = pPosition;
			BanneretIcon.gameObject.SetActive(true);
		}

		if (mBanneretIconStartMove == false && Time.time - mBeginTime > mBanneretIconMoveDelay) {
			mBanneretIconStartMove = true;

			BanneretIcon.gameObject.transform.DOLocalMoveY(0, mBanneretIconMoveTime).SetEase(Ease.Linear);
			// Only the scale tween carries the completion callback. Both tweens use
			// mBanneretIconMoveTime, so they finish together.
			BanneretIcon.gameObject.transform.DOScale(Vector3.one, mBanneretIconMoveTime).SetEase(Ease.Linear).OnComplete(OnBanneretIconMoveComplete);
		}
		
		if (mWaitForHide) {
			if (Time.time - mBeginWaitForHide > mWaitForHideTime) {
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnBanneretIconMoveComplete() {

		GameObject tweenGO = null;
		if (mChangeType == 1) {
			DegradeEffect.SetActive (true);	
			tweenGO = DegradeText.gameObject;
		} else {
			UpgradeEffect.SetActive (true);
			tweenGO = UpgradeText.gameObject;
		}
		
		tweenGO.transform.localScale = Vector3.zero;
		tweenGO.SetActive(true);
		// The text grows from zero to full size, and the 2.5 s hide countdown starts only when
		// that finishes.
		tweenGO.transform.DOScale(Vector3.one, 0.3f).OnComplete(DegradeTextScaleEnd);
	}

	void DegradeTextScaleEnd() {
		mWaitForHide = true;
		mBeginWaitForHide = Time.time;
	}

	void Reset() {

		mBanneretIconAppear = false;
		mBanneretIconStartMove = false;
		mWaitForHide = false;

		// Killing the tweens before hiding stops a leftover OnComplete from an earlier run firing
		// into the new one, including the self-restarting background spin.
		UpgradeBackGround.gameObject.transform.DOKill ();
		DegradeBackGround.gameObject.transform.DOKill ();
		UpgradeText.gameObject.transform.DOKill ();
		DegradeText.gameObject.transform.DOKill ();
		BanneretIcon.gameObject.transform.DOKill ();
		UpgradeBackGround.gameObject.SetActive (false);
		DegradeBackGround.gameObject.SetActive (false);
		UpgradeText.gameObject.SetActive (false);
		DegradeText.gameObject.SetActive (false);
		BanneretIcon.gameObject.SetActive (false);
		UpgradeEffect.gameObject.SetActive (false);
		DegradeEffect.gameObject.SetActive (false);

	}

	void BackgroundRotate() {
		
		GameObject tweenGO = null;
		if (mChangeType == 1) {
			tweenGO = DegradeBackGround.gameObject;
		} else {
			tweenGO = UpgradeBackGround.gameObject;
		}
		
		// 显示背景
		tweenGO.gameObject.SetActive (true);
		
		// 背景旋转
		Vector3 pEndValue = Vector3.zero;
		pEndValue = new Vector3(tweenGO.gameObject.transform.rotation.eulerAngles.x, tweenGO.gameObject.transform.rotation.eulerAngles.y, tweenGO.gameObject.transform.rotation.eulerAngles.z + 90);
		// The completion callback is this method itself, so the background keeps turning 90
		// degrees every 0.4 s until Reset kills its tween.
		tweenGO.gameObject.transform.DOLocalRotate(pEndValue, 0.4f).SetEase(Ease.Linear).OnComplete(BackgroundRotate);
		
	}

	/// <summary>
	/// 爵位发生变化
	/// </summary>
	/// <param name="changeType">1代表降级，2代表升级.</param>
	public void OnPeerageChange(int changeType, int targetLevel) {

		mBeginTime = Time.time;
		mChangeType = changeType;
		Reset ();

		BackGround.SetActive (true);
		BackgroundRotate ();
	}
}
