/*
 * Drives a resource-building point on the big map and its collection bubble. Init resolves the
 * point's resource data and produced type, then InitPointInfo sets the name and icon and shows the
 * bubble if CheckShowPopTip finds a positive accumulated amount. While the bubble is hidden,
 * Update re-checks every 15 seconds; while it is shown, Update shakes the icon every 5 seconds.
 * The bubble background switches to d_zyd02 when the player's stock of that resource reaches its
 * cap. Clicking a non-full bubble sends a collect request and locks the screen; the reply or a
 * one-key-collect broadcast hides the bubble and flies a resource effect to the UIMap counter.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using DG.Tweening;

public class Map_ResPoint : MonoBehaviour
{
    public AtlasImage PointIcon;        /// Icon
    public AtlasImage ResourceIconBackground;   /// 资源图标
    public AtlasImage ResourceIcon;     /// 资源图标
    public Text       Name;             /// 名称
    public GameObject CanClickArea;     /// 可点击区域
    public GameObject FightSuccessEffect1;
    public GameObject FightSuccessEffect2;

    private BigMapPoint mResPoint;
    private int mMapID;
    /// <summary>
    /// Comes from MapDataManager's point collection. It stays null when the boss id is absent or
    /// not of type RESOURCE, and then CheckShowPopTip returns false, so the bubble never appears.
    /// </summary>
    private msg_ResPoint mResPointInfo;
    /// <summary>
    /// The building's produced resource. It is also the index into the per-resource money lists
    /// from the server.
    /// </summary>
    private SourceType mProduceResourceType;

    private float mPopTipLastRefreshTime;   // 资源采集气泡刷新时间
    private int mPopTipRefreshInterval = 15;    // 资源采集气泡刷新间隔15s

    private float mResourceIconOriginalXPos;
    private float mResourceIconLastMoveTime;
    private float mResourceIconMoveInterval = 5f; // 可采集气泡上资源图片移动间隔5s
    private int mResourceIconMoveOffset = 15;   // 可采集气泡上资源图片移动偏移15(用来实现左右移动效果)
    private float mResourceIconMoveHalfTime = 0.12f; // 移动半周期时间为0.12(用来实现左右移动效果)

    /// <summary>
    /// Holds the per-resource totals after the last collect, indexed by (int)SourceType.
    /// ShowAnimation reads the entry for the resource it flies.
    /// </summary>
    private List<uint> mResourceNumAfterOneKeyCollect = new List<uint>(); // 一键采集后的玩家资源量


    void Awake()
    {
        if (ResourceIcon != null)
        {
            // Cached before any tween runs, so every shake starts from and returns to the same
            // base x.
            mResourceIconOriginalXPos = ResourceIcon.gameObject.transform.localPosition.x;
        }
    }

    // Use this for initialization
    void Start()
    {
        Messenger.AddListener<int>("MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT", OnCameraMoveToLastFightSuccessPointEnd);
        Messenger.AddListener<int>("MAP_POINT_PUSH", OnMapPointPush);
        // The broadcast list holds the player's resource totals after the collect, one entry per
        // SourceType index.
        Messenger.AddListener<List<uint>>("ONE_KEY_COLLECT_RESOURCE", OnOneKeyCollectResource);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
        EventTriggerManager.SetClickHandler(CanClickArea, OnClick);

    }

    void Update()
    {
        // A hidden bubble's accumulated production is re-checked only every mPopTipRefreshInterval
        // seconds. For example, a check at Time.time 100 is next repeated just after 115.
        if (!ResourceIconBackground.gameObject.activeSelf) // 气泡还没有亮起，Map未收到建筑产生资源信息
        {
            if (Time.time - mPopTipLastRefreshTime > mPopTipRefreshInterval)
            {
                if (CheckShowPopTip())
                {
                    // 设置收集气泡资源图标
                    ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource((int)mProduceResourceType);
                    // 按玩家资源量设置气泡背景
                    RefreshPopTipBackground();
                    // 开启显示
                    ResourceIconBackground.gameObject.SetActive(true);
                }
                // The timer restarts even when the check fails, so checks stay 15 seconds apart.
                mPopTipLastRefreshTime = Time.time;
            }
        }

        if ((ResourceIconBackground != null) && ResourceIconBackground.gameObject.activeSelf)
        {
            if (Time.time - mResourceIconLastMoveTime > mResourceIconMoveInterval)
            {
                mResourceIconLastMoveTime = Time.time;
                ResourceIconMove();
            }
        }

    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT", OnCameraMoveToLastFightSuccessPointEnd);
        Messenger.RemoveListener<int>("MAP_POINT_PUSH", OnMapPointPush);
        Messenger.RemoveListener<List<uint>>("ONE_KEY_COLLECT_RESOURCE", OnOneKeyCollectResource);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    private void OnCameraMoveToLastFightSuccessPointEnd(int point)
    {
        // Only the marker with a matching boss_id reacts. Invoke finds PostShowFightSuccessEffect
        // by name, so that method name has to stay as written.
        if (point != mResPoint.ResPointInfo.boss_id)
            return;

        FightSuccessEffect1.SetActive(true);
        FightSuccessEffect2.SetActive(true);
        Invoke("PostShowFightSuccessEffect", 2f);
    }

    void PostShowFightSuccessEffect()
    {
        FightSuccessEffect1.SetActive(false);
        FightSuccessEffect2.SetActive(false);
    }

    /// <SUMMARY>
    /// 地图中增加或者删除道具触发
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    void OnMapPointPush(int pointID)
    {
        //如果不是自己移动的，直接返回
        if (pointID != mResPoint.ResPointInfo.boss_id)
            return;

        Destroy(this.gameObject);
    }

    private void ResourceIconMove()
    {
        if (ResourceIcon == null)
            return;

        if ((ResourceIconBackground != null) && (!ResourceIconBackground.gameObject.activeSelf))
        {
            return;
        }
       // Chains three linear tweens: 0.12 s to base x − 15, 0.24 s to base x + 15, then 0.12 s
       // back to base x. One shake lasts 0.48 s and its middle leg covers 30 units.
       ResourceIconMove1();
    }

    /// <SUMMARY>
    /// 向左移动ResourceIconMoveOffset
    /// <RETURNS>NONE</RETURNS>
    private void ResourceIconMove1()
    {
        ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos - mResourceIconMoveOffset, mResourceIconMoveHalfTime).SetEase(Ease.Linear).OnComplete(ResourceIconMove2);
    }

    /// <SUMMARY>
    /// 向右移动ResourceIconMoveOffset * 2
    /// <RETURNS>NONE</RETURNS>
    private void ResourceIconMove2()
    {
        ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos + mResourceIconMoveOffset, 2 * mResourceIconMoveHalfTime).SetEase(Ease.Linear).OnComplete(ResourceIconMove3);
    }

    /// <SUMMARY>
    /// 回到原位置或向左移动了mResourceIconMoveOffset
    /// <RETURNS>NONE</RETURNS>
    private void ResourceIconMove3()
    {
        ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos, mResourceIconMoveHalfTime).SetEase(Ease.Linear);
    }


    private void RefreshPopTipBackground()
    {
        if (ResourceIconBackground == null)
            return;

        // Below GetMoneyMax the normal background is used. At or above it, d_zyd02 marks storage
        // as full, and OnClick then opens the info tip instead of collecting.
        if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
        {
            SetPopTipBackground("d_zyd");
        }
        else
        {
            SetPopTipBackground("d_zyd02");
        }
    }

    /// <SUMMARY>
    /// 玩家数据改变
    /// 1、气泡背景根据玩家资源量更改
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    private void OnPlayerDataChange()
    {
        // Re-evaluates the background on every player data change, so spending the resource turns
        // a full bubble collectable again.
        RefreshPopTipBackground();
    }

    /// <SUMMARY>
    /// 一键采集事件处理
    /// <PARAMETER>玩家的资源量</PARAMETER>
    /// <RETURNS>NONE</RETURNS>
    private void OnOneKeyCollectResource(List<uint> playerMoneyAfterCollect)
    {
        // 气泡没有开启，即临时资源量还没到请求采集资源量
        if ((ResourceIconBackground == null) || (!ResourceIconBackground.gameObject.activeSelf))
        {
            return;
        }
        // Stored first because ShowAnimation reads the new total from this list.
        mResourceNumAfterOneKeyCollect = playerMoneyAfterCollect;

        // 资源没有满，关闭收取气泡，显示飞出动画
        if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < mResourceNumAfterOneKeyCollect[(int)mProduceResourceType])
        {
            ShowAnimation(mProduceResourceType);
            ResourceIconBackground.gameObject.SetActive(false);
        }
        // 如果资源满了，根据玩家资源量刷新气泡
        else if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) == PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
        {
            SetPopTipBackground("d_zyd02");
        }
    }

    private void SetPopTipBackground(string spriteName)
    {
        ResourceIconBackground.spriteName = spriteName;
    }

    private void OnMoveComplete(GameObject effect)
    {
        GameObject.Destroy(effect);
    }

    private void ShowAnimation(SourceType type)
    {
        // The effect starts at this marker's UI position and flies to the counter chosen by
        // resource type.
        Vector2 originPos = Util.GetUIPosition(transform.position);
        string path = string.Empty;
        Vector3 flyTargetScreenPoint = Vector3.zero;
        switch (type)
        {
            case SourceType.Gold:
                path = "Prefab/UIEffect/effects_ui_getgold";
                flyTargetScreenPoint = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForGold.GetComponent<RectTransform>().position;
                break;
            case SourceType.Wood:
                path = "Prefab/UIEffect/effects_ui_getwood";
                flyTargetScreenPoint = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForWood.GetComponent<RectTransform>().position;
                break;
            case SourceType.Stone:
                path = "Prefab/UIEffect/effects_ui_getstone";
                flyTargetScreenPoint = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForStone.GetComponent<RectTransform>().position;
                break;
            case SourceType.Obsidian:
                path = "Prefab/UIEffect/effects_ui_getmonster_crystal";
                flyTargetScreenPoint = MonoSceneSingleton<UIMap>.GetInstance().EffectTargetForMonsterCrystal.GetComponent<RectTransform>().position;
                break;
        }
        GameObject effect = GameObject.Instantiate(ResourceLoader.LoadResource<GameObject>(path), Vector3.zero, Quaternion.identity) as GameObject;

        // The effect receives the type and the new total from mResourceNumAfterOneKeyCollect, so
        // that list must be set before this method is called.
        effect.GetComponent<ResourceCollectEffect>().Init(type,mResourceNumAfterOneKeyCollect[(int)type]);
        MonoSceneSingleton<EffectCanvasController>.GetInstance().AddEffect(
            effect.GetComponent<RectTransform>(),
            originPos);

        // The counter's screen position is converted through the UI camera into the coordinates
        // DOLocalMove uses.
        Vector3 target = (Vector3)Util.GetUIPosition(flyTargetScreenPoint, MonoSceneSingleton<UICamera>.GetInstance().GetCamera());

        // A one-second move. On completion the effect GameObject is destroyed, and SetAutoKill
        // releases the tween.
        Tween tw = effect.GetComponent<RectTransform>().DOLocalMove(target , 1, false);
        tw.SetAutoKill();
        tw.OnComplete(() =>
        {
            OnMoveComplete(effect);
        });
        tw.Play();
    }


    /// <SUMMARY>
    /// 玩家点击地图上要塞
    /// 显示出要塞简要信息
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void OnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }

        // Collects only when the bubble is visible and not on the full background. A hidden bubble
        // or a full store opens BigCastleTip for the resource point's boss id instead.
        if (ResourceIconBackground.gameObject.activeSelf && ResourceIconBackground.spriteName != "d_zyd02")
        {
            CollectMyResource();
        }
        else
        {
            GameObject tip = (GameObject)GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BigCastleTip"));
            tip.GetComponent<HoldedBigCastlePointTip>().Init((int)mResPointInfo.boss_id);

            if (tip != null)
            {
                float HoldedBigCastleTip_Width;
                float HoldedBigCastleTip_Height;
                float PointGameObject_Width;
                float PointGameObject_Height;

                Rect HoldedBigCastleTip_Rect = tip.GetComponent<RectTransform>().rect;
                HoldedBigCastleTip_Width = HoldedBigCastleTip_Rect.width;
                Rect HoldedBigCastleTip_Rect1 = tip.GetComponent<RectTransform>().rect;
                HoldedBigCastleTip_Height = HoldedBigCastleTip_Rect1.height;
                Rect PointGameObject_Rect = this.gameObject.GetComponent<RectTransform>().rect;
                PointGameObject_Width = PointGameObject_Rect.width;
                PointGameObject_Height = this.gameObject.GetComponent<RectTransform>().rect.height;

                Util.SetStrongholdPos(tip,
                                    Camera.main.WorldToViewportPoint(this.gameObject.transform.position),
                                     HoldedBigCastleTip_Width,
                                     HoldedBigCastleTip_Height,
                                     PointGameObject_Width,
                                     PointGameObject_Height,
                                     MonoSceneSingleton<UIMap>.GetInstance().transform,
                                     BigMap.mExpandFactor);
            }
        }
    }

    /// <SUMMARY>
    /// 初始化函数
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void Init(BigMapPoint tempRP)
    {
        mResPoint = tempRP;

        // bosspoint.cvs中记录了资源建筑boss点的信息
        // bosspoint.cvs中记录了资源建筑boss的信息ResPointInfo，同时包括boss和res，这样在地图上只显示资源建筑boss点
        if (MapDataManager.GetInstance().GetMapPointCollect().ContainsKey((int)tempRP.ResPointInfo.boss_id)
            && (MapDataManager.GetInstance().GetMapPointCollect()[(int)tempRP.ResPointInfo.boss_id].PointType == BigMapPointType.RESOURCE))
        {
            mResPointInfo = MapDataManager.GetInstance().GetMapPointCollect()[(int)tempRP.ResPointInfo.boss_id].ResPointInfo;
            mProduceResourceType = (SourceType)TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPointInfo.dataid, "producetype");
        }

        mMapID = TableDataManager.GetInstance().bosspointTable.GetInt((int)tempRP.ResPointInfo.boss_id, "chapterid");

        // InitPointInfo reads mResPointInfo and mProduceResourceType, so it must follow the lookup
        // above.
        InitPointInfo();

        //设置地图要塞的位置
        Util.SetMapPointPos(this.gameObject, (int)mResPoint.ResPointInfo.boss_id, 0);
    }

    private void InitPointInfo()
    {
        Name.text = TableDataManager.GetInstance().bosspointTable.GetString((int)mResPoint.ResPointInfo.boss_id, "name");

        if (CheckShowPopTip())
        {
            //设置收集气泡资源图标
            ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource((int)mProduceResourceType);
            RefreshPopTipBackground();
            ResourceIconBackground.gameObject.SetActive(true);
        }
        else
        {
            // 不显示收集气泡
            ResourceIconBackground.gameObject.SetActive(false);
        }
        mPopTipLastRefreshTime = Time.time;

        PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString((int)mResPoint.ResPointInfo.boss_id, "pointimag");
    }

    private bool CheckShowPopTip()
    {
        if (mResPointInfo == null)
            return false;

        // A settlement stamp later than server time means nothing has accrued yet.
        ulong checkPopTipLastAccumulateTime = MapDataManager.GetInstance().GetResPointLastSettlementTime((int)mResPointInfo.boss_id);
        ulong currentTime = ServerTimer.GetInstance().GetServerTime();

        if (currentTime < checkPopTipLastAccumulateTime)
            return false;

        // Elapsed time / 1000 / 3600 gives hours, which is multiplied by speed and added to stored
        // production. For example, 7,200,000 elapsed at speed 30 with production 0 gives 60, so
        // the bubble shows. 60,000 elapsed at speed 30 gives 0.5, which truncates to 0.
        int currentProduceResourceNum = (int)((float)(currentTime - checkPopTipLastAccumulateTime) / 1000 / 3600 * (float)mResPointInfo.speed + (float)mResPointInfo.production);

        return currentProduceResourceNum > 0;
    }


    /// <SUMMARY>
    /// 向服务器索取资源类型要塞上，我本地的资源信息
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    private void CollectMyResource()
    {
        // Sends the player's guid and this boss id, then locks the screen. The reply handler below
        // releases the lock.
        msg_c2g_map_res_collect msg = new msg_c2g_map_res_collect();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.boss_id = mResPoint.ResPointInfo.boss_id;

        NetController.Send<msg_c2g_map_res_collect>((ushort)GameMsg.MSG_MAP_RES_COLLECT, msg, true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    /// <SUMMARY>
    /// 处理要塞上，我本地的资源信息
    /// </SUMMARY>
    /// <RETURNS>NONE</RETURNS>
    public void CollectMyResource(msg_g2c_map_res_collect msg)
    {
        // Result 0 is the only case that changes data. The unlock, the server time sync and the
        // sound run for every reply.
        if (msg.result == 0)
        {
            //播放本地飞行动画
            if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < msg.money[(int)mProduceResourceType])
            {
                mResourceNumAfterOneKeyCollect = msg.money;
                ShowAnimation(mProduceResourceType);
                ResourceIconBackground.gameObject.SetActive(false);
                MapDataManager.GetInstance().ReduceResPointCurProduce((int)msg.boss_id, (msg.money[(int)mProduceResourceType] - (uint)PlayerManager.GetInstance().GetMoney(mProduceResourceType)));

                // Resetting the settlement time to now restarts the accumulation CheckShowPopTip
                // measures, so the bubble stays hidden until new production accrues.
                MapDataManager.GetInstance().SetResPointLastSettlementTime((int)msg.boss_id, ServerTimer.GetInstance().GetServerTime());
            }
            else if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) == PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
            {
                SetPopTipBackground("d_zyd02");
            }
        }
        LockCanvasManager.GetInstance().UnlockScreen();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        AudioPlayer.GetInstance().PlayAudio("snd_main_get");
    }
}
