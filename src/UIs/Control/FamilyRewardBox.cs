/*
 * Drives one score-reward chest. Init stores the chest's state, score, reward id, slot index and
 * callback, and picks the sprite and material for that state. Pressing the chest either reports
 * back through the callback with its index, its world x position and true, or sends a claim
 * request for its reward id and locks the screen. Releasing it always calls the callback with 0
 * and false.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using UnityEngine.EventSystems;

public class FamilyRewardBox : MonoBehaviour
{
    public AtlasImage BoxIcon;
    public Text ScoreText;

    /// <summary>
    /// 积分
    /// </summary>
    private int mScore;

    /// <summary>
    /// 奖励ID
    /// </summary>
    private int mRewardID;

    private Callback<int, int, bool> mCallback;
    private int mIndex;

    private FamilyRewardBoxState mState = FamilyRewardBoxState.NONE;

    void Start()
    {
        EventTriggerManager.SetDownHandler(gameObject, OnBoxClick);
        EventTriggerManager.SetUpHandler(gameObject, OnBoxUp);
    }

    /// <summary>
    /// mCallback is invoked without a check, so Init must have run before the chest receives
    /// pointer events.
    /// </summary>
    private void OnBoxUp(GameObject go, PointerEventData eventData)
    {
        mCallback(mIndex, 0, false);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetDownHandler(gameObject, null);
        EventTriggerManager.SetUpHandler(gameObject, null);
    }

    private void OnBoxClick(GameObject go, PointerEventData eventData)
    {
        var mainGuanKa = Singleton<TableDataManager>.GetInstance().family_pveTable.GetIntArray(Singleton<FamilyPveManager>.GetInstance().NowGroupID, "familypve_mainguanka");
        // Claiming requires every main checkpoint of the current group, read straight from the
        // table, to be in the passed list; non-positive ids are ignored. The first unpassed
        // checkpoint sends the callback before the chest's own state is looked at.
        for (int i = 0; i < mainGuanKa.Length; i++)
        {
            if (mainGuanKa[i] <= 0)
                continue;

            if (Singleton<FamilyPveManager>.GetInstance().GetPassedCheckPointIDs().Contains(mainGuanKa[i]))
                continue;

            mCallback(mIndex, (int)transform.position.x, true);
            return;
        }

        // Disabled and already-claimed chests also only report through the callback; only NONE and
        // CAN_RECEIVE reach the claim request.
        if (mState == FamilyRewardBoxState.DISABLE || mState == FamilyRewardBoxState.RECEIVE_END)
        {
            mCallback(mIndex, (int)transform.position.x, true);
            return;
        }

        OnNetScoreReward();
    }

    private bool ResourceIsOverproof()
    {
        // Sums, per resource type, the resources of every reward in the current group that is not
        // yet in GetRewardID. Returns true if any sum plus the player's current amount would
        // exceed that type's maximum. Example: unclaimed rewards of 500 and 300 for one type, 9500
        // held and a cap of 10000 give 10300, so it returns true.
        Dictionary<int, int> resDitcionary = new Dictionary<int, int>();
        var reawrds = Singleton<TableDataManager>.GetInstance().family_pveTable.GetIntArray(Singleton<FamilyPveManager>.GetInstance().NowGroupID, "familypve_rewardid");
        for (int i = 0; i < reawrds.Length; i++)
        {
            if (reawrds[i] <= 0)
                continue;

            if (Singleton<FamilyPveManager>.GetInstance().GetRewardID.Contains((uint)reawrds[i]))
                continue;

            int[] resType = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(reawrds[i], "familypve_resourcetype");
            int[] resCount = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(reawrds[i], "familypve_resourcenum");
            for (int j = 0; j < resType.Length; j++)
            {
                // resType and resCount are paired by index; types of zero or below are empty
                // slots.
                if (resType[j] <= 0)
                    continue;

                if (resDitcionary.ContainsKey(resType[j]))
                {
                    resDitcionary[resType[j]] += resCount[j];
                }
                else
                {
                    resDitcionary[resType[j]] = resCount[j];
                }
            }
        }

        var enumerator = resDitcionary.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value + Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)enumerator.Current.Key) >
                Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)enumerator.Current.Key))
            {
                return true;
            }
        }

        return false;
    }

    private void OnContinueCheck(bool tempb)
    {
        // Proceeds with the claim only when given true.
        if (!tempb)
            return;
        OnNetScoreReward();
    }

    private void OnNetScoreReward()
    {
        msg_c2g_coc_combat_score_reward socresend = new msg_c2g_coc_combat_score_reward();
        socresend.guid = Singleton<PlayerManager>.GetInstance().Guid;
        socresend.reward_id = (uint)mRewardID;
        NetController.Send(12384, socresend, true);
        // The request carries the player guid and the stored reward id, and the screen is locked
        // right after sending.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    public void Init(FamilyRewardBoxState state, int score, int rewardID, int pIndex, Callback<int, int, bool> pCallback)
    {
        mState = state;
        mScore = score;
        mRewardID = rewardID;
        mCallback = pCallback;
        mIndex = pIndex;

        // NONE leaves the sprite and material as they were. The other states set both, and only
        // DISABLE uses the gray material.
        switch (state)
        {
            case FamilyRewardBoxState.NONE:
                break;
            case FamilyRewardBoxState.DISABLE:
                BoxIcon.material = Util.LoadResource<Material>("Materials/ImageGray");
                BoxIcon.spriteName = "activity_box01";
                break;
            case FamilyRewardBoxState.CAN_RECEIVE:
                BoxIcon.spriteName = "activity_box01";
                BoxIcon.material = null;
                break;
            case FamilyRewardBoxState.RECEIVE_END:
                BoxIcon.spriteName = "activity_box02";
                BoxIcon.material = null;
                break;
        }

        ScoreText.text = score.ToString();
    }

    public int GetScore()
    {
        return mScore;
    }

    public int GetRewardID()
    {
        return mRewardID;
    }
}
