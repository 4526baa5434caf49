/*
 * Shows the magic bonus shop in the king defense battle and the totals those bonuses add. Info
 * rebuilds the grid with one MagicAdditionItem per GuardItem from the fight manager, then shows
 * the token count and the bonus totals. The totals add up the impacts of bought building and hero
 * bonuses by effect type into six labels. Enabling the panel registers its OK button and the
 * token-refresh broadcast. Disabling it, which the OK button does, removes them.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine.UI;
using NetProto;
using System;
using System.Collections.Generic;

/// <summary>
/// 仙术加成选择
/// </summary>

public class MagicAdditionPanel : MonoBehaviour
{
    public Text mTokenNum;
    /// <summary>
    /// Six labels: indices 0 to 2 hold building attack %, attack speed % and revive count, and
    /// indices 3 to 5 hold the same for heroes.
    /// </summary>
    public Text[] mAddNum;
    public GameObject mOkbtn;
    public GameObject mGrid;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mOkbtn, OnOkBtnClick);
        // Registered on enable and removed on disable, so a hidden panel does not react to token
        // broadcasts.
        Messenger.AddListener("KING_RESFRSH_TOKEN", RerfshToken);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mOkbtn, null);
        Messenger.RemoveListener("KING_RESFRSH_TOKEN", RerfshToken);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Info()
    {
        // Old rows are destroyed first. Destroy is deferred, so they leave the grid at the end of
        // the frame while the new rows are added.
        ClearItem();
        GuardItem[] datas = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetMagicAdds();
        GameObject Prefab = Util.LoadResource<GameObject>("Prefab/Control/MagicAdditionItem");
        for (int i = 0; i < datas.Length; ++i)
        {
            GameObject go = GameObject.Instantiate<GameObject>(Prefab);
            // Each row is parented and its local transform reset, so it sits at the grid's scale,
            // rotation and origin for layout.
            go.transform.SetParent(mGrid.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;

            MagicAdditionItem item = go.GetComponent<MagicAdditionItem>();
            item.Init(datas[i]);
        }

        RerfshToken();
    }

    /// <summary>
    /// 刷新token
    /// </summary>
    public void RerfshToken()
    {
        mTokenNum.text = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken().ToString();
        // Each token refresh also recomputes the bonus totals.
        RerfshAddNum();
    }

    /// <summary>
    /// 刷新属性获得
    /// </summary>
    public void RerfshAddNum()
    {
        float mpower = 0.0f;
        float mspeed = 0.0f;
        float mrevivenum = 0f;

        float mpowerhero = 0.0f;
        float mspeedhero = 0.0f;
        float mrevivenumhero = 0f;

        TableInfo impactTemp = Singleton<TableDataManager>.GetInstance().impactsTable;
        List<GuardItem> buildimpact = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetBuildImpact();
        for (int i = 0; i < buildimpact.Count; ++i)
        {
            for (int j = 0; j < buildimpact[i].impactId.Length; ++j)
            {
                int impactid = buildimpact[i].impactId[j];
                // statelogic selects the effect type and parameter1 gives its value.
                int overlayamounts = impactTemp.GetInt(impactid, "statelogic");
                float value = impactTemp.GetFloat(impactid, "parameter1");
                if (overlayamounts == (int)EffectConst.EFFECT_LOGIC.INCREASE_SOLDIER_ATTACK_PERCENT)
                {
                    // Percent effects scale parameter1 by 100, so two attack impacts of 0.1 and
                    // 0.05 show 15%. Revive values are summed as they are. Other effect types are
                    // ignored.
                    mpower += value * 100;
                }
                else if (overlayamounts == (int)EffectConst.EFFECT_LOGIC.INCREASE_SOLDIER_ATTACK_SPEED_PERCENT)
                {
                    mspeed += value * 100;
                }
                else if (overlayamounts == (int)EffectConst.EFFECT_LOGIC.REVIVE)
                {
                    mrevivenum += value;
                }
            }
        }

        // Hero bonuses are summed the same way into separate totals.
        List<GuardItem> heroimpact = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetHeroImpact();
        for (int i = 0; i < heroimpact.Count; ++i)
        {
            for (int j = 0; j < heroimpact[i].impactId.Length; ++j)
            {
                int impactid = heroimpact[i].impactId[j];
                int overlayamounts = impactTemp.GetInt(impactid, "statelogic");
                float value = impactTemp.GetFloat(impactid, "parameter1");
                if (overlayamounts == (int)EffectConst.EFFECT_LOGIC.INCREASE_SOLDIER_ATTACK_PERCENT)
                {
                    mpowerhero += value * 100;
                }
                else if (overlayamounts == (int)EffectConst.EFFECT_LOGIC.INCREASE_SOLDIER_ATTACK_SPEED_PERCENT)
                {
                    mspeedhero += value * 100;
                }
                else if (overlayamounts == (int)EffectConst.EFFECT_LOGIC.REVIVE)
                {
                    mrevivenumhero += value;
                }
            }
        }

        mAddNum[0].text = String.Format("{0}%", mpower);
        mAddNum[1].text = String.Format("{0}%", mspeed);
        mAddNum[2].text = String.Format("{0}", mrevivenum);
        mAddNum[3].text = String.Format("{0}%", mpowerhero);
        mAddNum[4].text = String.Format("{0}%", mspeedhero);
        mAddNum[5].text = String.Format("{0}", mrevivenumhero);
        
    }

    void ClearItem()
    {
        for (int i = mGrid.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    private void OnOkBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Hiding the panel triggers OnDisable, which detaches this handler and the token listener.
        gameObject.SetActive(false);
    }
}
