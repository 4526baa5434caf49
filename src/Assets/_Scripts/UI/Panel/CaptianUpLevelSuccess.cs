/*
 * Popup that compares two captainTable rows after a successful level-up. InitData takes the before
 * and after heroIDs and shows each row's level (the last two digits), life, attack, defense and
 * magic resistance side by side. The OK button hides the popup; its handler is attached on enable
 * and detached on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class CaptianUpLevelSuccess : MonoBehaviour
{
    public GameObject OkBtn;

    public Text mBeforLevel;
    public Text mAfterLevel;

    public Text mHpBeforNum;
    public Text mHpAfterNum;

    public Text mAtkBeforNum;
    public Text mAtkAfterNum;

    public Text mDefBeforNum;
    public Text mDefAfterNum;

    public Text mMRBeforNum;
    public Text mMRAfterNum;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(OkBtn, OkBtnClick);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(OkBtn, null);
    }

    private void OkBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }

    public void InitData(int beforId, int afterId)
    {
        var tb = Singleton<TableDataManager>.GetInstance().captainTable;

        // The levels are shown as bare numbers, so an id of 1207 shows "7", without the "Lv."
        // prefix.
        mBeforLevel.text = (beforId % 100).ToString();
        mAfterLevel.text = (afterId % 100).ToString();

        mHpBeforNum.text = tb.GetInt(beforId, "life").ToString();
        mHpAfterNum.text = tb.GetInt(afterId, "life").ToString();

        mAtkBeforNum.text = tb.GetInt(beforId, "attack").ToString();
        mAtkAfterNum.text = tb.GetInt(afterId, "attack").ToString();

        mDefBeforNum.text = tb.GetInt(beforId, "defense").ToString();
        mDefAfterNum.text = tb.GetInt(afterId, "defense").ToString();

        mMRBeforNum.text = tb.GetFloat(beforId, "magicresistance").ToString();
        mMRAfterNum.text = tb.GetFloat(afterId, "magicresistance").ToString();
    }
}
