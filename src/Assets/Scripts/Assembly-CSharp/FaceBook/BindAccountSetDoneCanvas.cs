/*
 * When opened, puts one item slot into Container and starts a blinking prompt text. A click
 * anywhere on the panel's object closes it, and closing stores 1 under "facebookbindgetShow" in
 * LocalStorage.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;




public class BindAccountSetDoneCanvas : UIPanel
{
    public Transform Container;

    public Text TextClickPmt;

    void Start()
    {
        // The handler covers the whole panel object; OnDestroy clears it by passing null.
        EventTriggerManager.SetClickHandler(gameObject, ClosePanel);
    }

    void OnDestroy()
    {        
		EventTriggerManager.SetClickHandler(this.gameObject, null);
    }

    protected override void OnOpenPanel()
    {
        InitBindAccountSetDone();
    }

    protected override void OnClosePanel()
    {
        LocalStorage.SetInt("facebookbindgetShow", 1);
    }



    public void InitBindAccountSetDone()
    {
		//get item: item1.coins
		int itemId1 = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100116, "value"));        
		
		var itemGo1 = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");
		var tItemSlot1 = Instantiate(itemGo1) as GameObject;
		tItemSlot1.transform.SetParent(Container);
		tItemSlot1.transform.localPosition = Vector3.zero;
		tItemSlot1.transform.localScale = Vector3.one;
        tItemSlot1.GetComponent<ItemSlot>().InitItem(300031, true, 1,tItemSlot1.transform);

        TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);

    }


    void DoFlicker()
    {
        // Each call fades alpha to the opposite end (to 1 if now 0, else to 0) over 0.9 s and then
        // chains itself again, so the prompt blinks as long as the tween runs.
        TextClickPmt.DOFade((TextClickPmt.color.a != 0)? 0 : 1, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }

}
