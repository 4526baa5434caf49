using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Utils;
using Common.Tools;
using NetProto;

public class KingdefenceBuyTimes : MonoBehaviour
{
    public GameObject goOk;
    public GameObject goCancel;
    public Image imgIcon;
    public Text txtNum;
    public Text txtDesc;

    public void Show(uint times)
    {
        gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(goOk, OnOk);
        EventTriggerManager.SetClickHandler(goCancel, OnCancel);

        int tPoorfree = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100059, "value"));

        int left = tPoorfree - (int)times;
        txtDesc.text = string.Format("您确定要购买次数吗？\n\n<size=28>今日还可以购买{0}次</size>",
            left == 0 ? "<color=#ff0000>0</color>" : left.ToString());

        int resid, resnum;
        float resfactor;
        resid = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100060, "value"));
        resnum = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100061, "value"));
        resfactor = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100062, "value")) / 100;
        int integerResFactor = (int)Math.Ceiling(resfactor);

        string icon = TableDataManager.GetInstance().resource.GetString(resid, "icon");
        imgIcon.sprite = Util.LoadResource<Sprite>(string.Format("UI/Textures/Currency/{0}.png", icon));
        uint count = (uint)resnum * (uint)Math.Pow(resfactor, (int)times);
        txtNum.text = count.ToString();
    }

    private void OnKingdefenceBuyResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        this.Close();
    }

    private void OnOk(GameObject obj, PointerEventData eventData)
    {
        LockCanvasManager.GetInstance().LockScreen();
    }
    
    private void OnCancel(GameObject obj, PointerEventData eventData)
    {
        Close();
    }

    private void Close()
    {
        EventTriggerManager.SetClickHandler(goOk, null);
        EventTriggerManager.SetClickHandler(goCancel, null);
        gameObject.SetActive(false);
    }
}
