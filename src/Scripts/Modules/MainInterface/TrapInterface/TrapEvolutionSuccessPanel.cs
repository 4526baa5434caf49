/*
 * Shows the result of an evolution: the quality names before and after, and one row per attribute
 * comparing the value at the previous quality with the new one. Info rebuilds the grid on every
 * call and shows the panel, and the OK button only hides it.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using Common;
using Common.Base;
using Common.Tools;
using Common.Utils;

public class TrapEvolutionSuccessPanel : MonoBehaviour
{
    public Text mBeforeGrade;
    public Text mAfterGrade;
    public GameObject mOkBtn;
    public GameObject mGrid;
    public RectTransform mBgImgTra;//用于控制背景自适应的transform

    void Start()
    {
        EventTriggerManager.SetClickHandler(mOkBtn.gameObject, OnOkBtnClick);
    }

    void Update()
    {

    }

    public void Info(TrapAndStatueBase data)
    {
        // On null data the panel is neither shown nor cleared.
        if (data == null)
        {
            return;
        }

        gameObject.SetActive(true);
        ClearAttGrid();
        // The previous quality is taken as Quality - 1, so a building now at quality 3 shows
        // quality 2 as "before".
        mBeforeGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)(data.Quality - 1));
        mAfterGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)data.Quality);

        // A temporary building is built with Quality - 1 and the same id and dataId; its values
        // fill the "before" column next to the current ones.
        TrapAndStatueBase OldTrap = new TrapAndStatueBase();
        OldTrap.Quality = data.Quality - 1;
        OldTrap.InitById(data.id, data.dataId);

        int[] arrT = UIHellper.GetTypeArr(data.CreateableType);
        GameObject SuccessArrItem = Util.LoadResource<GameObject>("Prefab/Control/EvolutionSuccessArrItem");
        for (int i = 0; i < arrT.Length; i++)
        {
            GameObject SuccessArrItemgo = Instantiate(SuccessArrItem);
            SuccessArrItemgo.transform.SetParent(mGrid.transform);
            SuccessArrItemgo.transform.localScale = Vector3.one;
            SuccessArrItemgo.transform.localRotation = Quaternion.identity;
            SuccessArrItemgo.transform.localPosition = Vector3.zero;

            EvolutionSuccessArrItem SuccessArr = SuccessArrItemgo.GetComponent<EvolutionSuccessArrItem>();
            string str = UIHellper.GetShowNameByType((BuildAttributeType)arrT[i], data);
            string spritename = UIHellper.GetShowIconByType((BuildAttributeType)arrT[i], data);
            string befornum = UIHellper.GetShowValuesByBuildData((BuildAttributeType)arrT[i], OldTrap);
            string afternum = UIHellper.GetShowValuesByBuildData((BuildAttributeType)arrT[i], data);
            // The row index is passed along with the texts and icon.
            SuccessArr.Info(i, str, befornum, afternum, spritename);
        }
    }

    void ClearAttGrid()
    {
        // Children are destroyed from the last index down, so earlier indices stay valid during
        // the loop.
        for (var i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    void OnOkBtnClick(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
