/*
 * One day cell in the monthly sign-in calendar. InitData stores the reward data, a 1-based day
 * index and a callback. It covers days already signed, highlights the next day if today is not yet
 * signed, and picks icon, frame and amount by reward kind. Both pressing and releasing the cell
 * forward its position, data and index to the callback, with true on press and false on release. A
 * SIGNIN_RESULT message carrying the new signed-day count covers the cell whose index matches it.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
   
public class SignInItems : MonoBehaviour
{
    /// <summary>
    /// 奖励Icon
    /// </summary>
    public AtlasImage ImageRewardIcon;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public Text TextRewardNum;
    /// <summary>
    /// Item边框
    /// </summary>
    public AtlasImage ItemKuang;
    /// <summary>
    /// 前景
    /// </summary>
    public Image ImageHaveSignFront;

    /// <summary>
    /// index
    /// </summary>
    private int mIndex = 0;

    public UnityEngine.GameObject mEffect;

    /// <summary>
    /// 当前stringData
    /// </summary>
    private SignInData mSignInData;

    private Callback<Vector3, SignInData, int, bool> mClickFunc;

    void Start()
    {
        // Removed together with both pointer handlers in OnDestroy.
        Messenger.AddListener<int>("SIGNIN_RESULT", OnSignResultCome);
        EventTriggerManager.SetUpHandler(gameObject, OnImageItemKuangUp);
        EventTriggerManager.SetDownHandler(gameObject, OnImageItemKuangDown);
    }

    private void OnImageItemKuangDown(GameObject go, PointerEventData eventData)
    {
        // Presses before InitData, or with no callback, do nothing.
        if (mSignInData != null && mClickFunc != null)
        {
            mClickFunc(gameObject.transform.position, mSignInData, mIndex, true);
        }
    }

    private void OnImageItemKuangUp(GameObject go, PointerEventData eventData)
    {
        if (mSignInData != null && mClickFunc != null)
        {
            mClickFunc(gameObject.transform.position, mSignInData, mIndex, false);
        }
    }

    private void ShowTip(bool pbool)
    {

    }

    private void OnSignResultCome(int arg1)
    {
        // Only the cell for the newly signed day gets its overlay; earlier cells were already
        // covered by InitData.
        if (arg1 == mIndex)
        {
            ImageHaveSignFront.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("SIGNIN_RESULT", OnSignResultCome);
        EventTriggerManager.SetUpHandler(gameObject, null);
        EventTriggerManager.SetDownHandler(gameObject, null);
    }

    /// <summary>
    /// 根据数据改变UI
    /// </summary>
    /// <param name="data">Data.</param>
    public void InitData(SignInData data, int index, Callback<Vector3, SignInData, int, bool> clickFunc = null)
    {

        mSignInData = data;
        mIndex = index;
        mClickFunc = clickFunc;
        // Cells up to SignDays are covered; e.g. with SignDays 5, cells 1 to 5 show the overlay.
        ImageHaveSignFront.gameObject.SetActive(mIndex <= SignInManager.GetInstance().SignDays);

        // Only the day after the last signed one can glow, and only while TodayFlag is 0; e.g.
        // SignDays 5 lights cell 6.
        if(mIndex == (SignInManager.GetInstance().SignDays + 1))
        {
            mEffect.SetActive(SignInManager.GetInstance().TodayFlag == 0);
        }
        else
        {
            mEffect.SetActive(false);
        }

        string iconName = string.Empty;
        Atlas atlasComponent = null;
        // The item, resource and hero checks are not exclusive; each later match overwrites atlas,
        // icon, frame and amount text.
        if (mSignInData.itemsid > 0)
        {
            atlasComponent = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
            iconName = TableDataManager.GetInstance().itemsTable.GetString(mSignInData.itemsid, "icon");

            int quality = TableDataManager.GetInstance().itemsTable.GetInt(mSignInData.itemsid, "quality");
            TextRewardNum.text = UIHellper.ConvertInt(mSignInData.itemsamount);
            ItemKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
        }
        // Unlike the other two checks this one uses >= 0, so resource id 0 counts as a reward.
        if (mSignInData.resourceid >= 0)
        {
            atlasComponent = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
            // Resource rewards always use this fixed frame instead of one based on quality.
            ItemKuang.spriteName = "hero_quality00";
            iconName = TableDataManager.GetInstance().resource.GetString(mSignInData.resourceid, "icon_bg");
            TextRewardNum.text = UIHellper.ConvertInt(mSignInData.resourceamount);
        }
        if (mSignInData.heroesid > 0)
        {
            atlasComponent = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
            iconName = TableDataManager.GetInstance().heroesTable.GetString(mSignInData.heroesid, "fighthead");

            int quality = TableDataManager.GetInstance().heroesTable.GetInt(mSignInData.heroesid, "grade");
            // Hero rewards show no amount.
            TextRewardNum.text = string.Empty;
            ItemKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
        }

        // If no reward kind matched, the icon keeps whatever it showed before.
        if(atlasComponent != null)
        {
            ImageRewardIcon.atlas = atlasComponent;
            ImageRewardIcon.spriteName = iconName;
        }
    }
}
