/*
 * Popup listing every progress reward box as a CompletionDegreeItem, plus the overall completion
 * percentage. OpenPanel wires the close button and rebuilds the grid from SevenDaysManager, and
 * ClosePanel unwires it and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;
using UnityEngine.Events;
using Common.Base;
using NetProto;
using Common.Tools;


public class CompletionDegreePanel : MonoBehaviour
{
    public GameObject mCloseBtn;
    public Slider mSlider;
    public Text SliderNum;
    public GameObject mGrid;

    void Start()
    {
        
    }

    void Update()
    {

    }

    public void ClearGrid()
    {
        // Destroy takes effect at the end of the frame, so the children keep their indices while
        // this loop walks them from the last one back.
        for (int i = mGrid.transform.childCount - 1; i >= 0 ; i--)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    public void OpenPanel()
    {
        // The close handler is set on every open and cleared in ClosePanel, so it is wired only
        // while the panel is showing.
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        UpDataInfo();
    }

    public void ClosePanel(GameObject go, PointerEventData eventData)
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        this.gameObject.SetActive(false);
    }


    public void UpDataInfo()
    {
        // The grid is emptied first so that reopening the panel does not duplicate rows.
        ClearGrid();
        GameObject tempObj = Util.LoadResource<GameObject>("Prefab/Control/CompletionDegreeItem");
        Dictionary<int, ProgressData> proDic = Singleton<SevenDaysManager>.GetInstance().GetProDic();
        Dictionary<int, ProgressData>.Enumerator palyerator = proDic.GetEnumerator();
        while (palyerator.MoveNext())
        {
            GameObject obj = Instantiate(tempObj);
            CompletionDegreeItem item = obj.GetComponent<CompletionDegreeItem>();
            item.transform.SetParent(mGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.Init(palyerator.Current.Value);
            
        }

        // The completion number is treated as a percentage. 45 sets the slider to 0.45 and the
        // label to "45%".
        mSlider.value = Singleton<SevenDaysManager>.GetInstance().GetComoletionNum() / 100.0f;
        SliderNum.text = string.Format("{0}%", Singleton<SevenDaysManager>.GetInstance().GetComoletionNum());
    }

    



}
