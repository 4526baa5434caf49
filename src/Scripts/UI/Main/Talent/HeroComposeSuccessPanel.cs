/*
 * Plays the merge animation after a successful compose. On open, the two input cards are reset and
 * pushed outward, then slide together. When the right card finishes, the cards are swapped for the
 * new hero's card, an effect is shown, and the title pulses in before OK appears. Each step starts
 * from the previous tween's OnComplete or from Invoke, so the order is fixed by that chain.
 * Closing runs the callback given to SetCloseFunc.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeroComposeSuccessPanel : UIPanel
{
	public HeroListItem HeroListItemLeft;

	public HeroListItem HeroListItemRight;

	public HeroListItem HeroListItemNew;

	public GameObject UIEffect;

	public Button ButtonOk;

	public GameObject ImageTitle;

	private Callback mCallback;

	protected override void AddEventHandlers()
	{
		EventTriggerManager.SetClickHandler(this.ButtonOk.gameObject, new VoidPointerDataDelegate(this.ClosePanel));
	}

	protected override void RemoveEventHandlers()
	{
		EventTriggerManager.SetClickHandler(this.ButtonOk.gameObject, null);
	}

	protected override void OnClosePanel()
	{
		// mCallback is not cleared here, so it runs on every close until SetCloseFunc replaces it.
		if (this.mCallback != null)
		{
			this.mCallback();
		}
		Messenger.Broadcast("NOTIFY_HERO_UP_Compose_SUCCESS_CLOSE");
	}

	protected override void OnOpenPanel()
	{
		// Only x is changed; the other coordinates are kept from the left card.
		Vector3 localPosition = this.HeroListItemLeft.transform.localPosition;
		this.HeroListItemLeft.gameObject.SetActive(true);
		localPosition.x = -115f;
		this.HeroListItemLeft.transform.localPosition = localPosition;
		this.HeroListItemRight.gameObject.SetActive(true);
		localPosition.x = 115f;
		this.HeroListItemRight.transform.localPosition = localPosition;
		localPosition.x = 0f;
		this.HeroListItemNew.transform.localPosition = localPosition;
		this.HeroListItemNew.gameObject.SetActive(false);
		// Cards first move outward from ±115 to ±140 in 0.1 s, then back to 0 over 0.3 s. Only the
		// right card's tween continues the chain, and the left card's last tween has no callback.
		this.HeroListItemLeft.transform.DOLocalMoveX(-140f, 0.1f, false).OnComplete(new TweenCallback(this.LeftGoLeftOver));
		this.HeroListItemRight.transform.DOLocalMoveX(140f, 0.1f, false).OnComplete(new TweenCallback(this.RightGoRightOver));
		this.ButtonOk.gameObject.SetActive(false);
		this.ImageTitle.gameObject.SetActive(false);
		MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
	}

	private void RightGoRightOver()
	{
		this.HeroListItemRight.transform.DOLocalMoveX(0f, 0.3f, false).OnComplete(new TweenCallback(this.RightGoLeftOver));
	}

	private void LeftGoLeftOver()
	{
		this.HeroListItemLeft.transform.DOLocalMoveX(0f, 0.3f, false);
	}

	private void RightGoLeftOver()
	{
		this.HeroListItemNew.gameObject.SetActive(true);
		this.HeroListItemLeft.gameObject.SetActive(false);
		this.HeroListItemRight.gameObject.SetActive(false);
		this.UIEffect.gameObject.SetActive(true);
		// Invoke finds the method by its name string, so renaming UIEffectOver would stop the
		// sequence here.
		base.Invoke("UIEffectOver", 0.2f);
	}

	public void UIEffectOver()
	{
		this.Step07();
	}

	private void Step07()
	{
		this.ImageTitle.gameObject.SetActive(true);
		// Title scales to 1.5 in 0.1 s, then Step08 returns it to 1 in another 0.1 s.
		this.ImageTitle.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.1f).OnComplete(new TweenCallback(this.Step08));
	}

	private void Step08()
	{
		this.ImageTitle.transform.DOScale(Vector3.one, 0.1f).OnComplete(new TweenCallback(this.Step09));
	}

	private void Step09()
	{
		this.ButtonOk.gameObject.SetActive(true);
		base.Invoke("DelayFunc", 0.1f);
	}

	private void DelayFunc()
	{
		Messenger.Broadcast("NOTIFY_HERO_UP_Compose_SUCCESS_OPEN");
	}

	public void SetCloseFunc(Callback tempFunc)
	{
		this.mCallback = tempFunc;
	}
}
