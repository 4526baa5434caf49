/*
 * Shows the detail view of one owned trap or totem: description, name, quality, level against a
 * configured cap, whether it is placed, a 3D preview model and one attribute row per attribute
 * type. Everything is drawn by RefreshTraps, which is reached directly, through the
 * SET_TOTEM_UPLEVELOREVOLUTION message sent by list items, or when TOTEM_TRAP_LEVELUP_COMPLETE
 * reports the shown building. mData and mType hold the shown building and the list mode. The
 * level-up and evolution buttons hand mData to their sub-panels, and the close button broadcasts
 * mType back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using Common.Utils;


public class StrengthenPanel : UIPanel
{
    public Text mTitle;

    public Text DescText;
    public Text NameText;
    public Text LevelText;
    public Text QualityText;

    public GameObject IsBattleObj;
    public GameObject mUplevelBtn;
    public GameObject mEvolutionBtn;
    public GameObject mCloseBtn;

    public UplevelPanel mUplevelPanel;
    public EvolutionPanel mEvolutionPanel;

    /// <summary>
    /// The building currently shown; it stays null until the first RefreshTraps, which is why both
    /// button handlers return early on null.
    /// </summary>
    TrapAndStatueBase mData;
    OpenTrapListType mType;

    /// <summary>
    /// Parent of the preview model: SetModel destroys and recreates its children, and the evolution
    /// flow hides it while the evolution panel is open.
    /// </summary>
    public GameObject mTrapAndTotemModel;

    public Transform AttributeGrid;
    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {

    }

    protected override void OnClosePanel()
    {

    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(mUplevelBtn, OnUplevelBtnClick);
        EventTriggerManager.SetClickHandler(mEvolutionBtn, OnEvolutionBtnClick);
        EventTriggerManager.SetClickHandler(mCloseBtn, OnCloseBtnClick);

        // Each listener added here has a matching removal with the same type arguments and handler
        // in RemoveEventHandlers, which OnDestroy calls.
        Messenger.AddListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION",
            SetCurTotemOrPitefall);
        Messenger.AddListener<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", OnTotemTrapLevelUpComplete);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION",
            SetCurTotemOrPitefall);
        Messenger.RemoveListener<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE",
            OnTotemTrapLevelUpComplete);

        EventTriggerManager.SetClickHandler(mUplevelBtn, null);
        EventTriggerManager.SetClickHandler(mEvolutionBtn, null);
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }

    void OnTaskGuideCheck()
    {
    }

    void OnTotemTrapLevelUpComplete(int args, MapBuilding mapBuilding)
    {
        // The completion is ignored while the panel is hidden or when it reports a different
        // building, matched by OnlyId, so only the shown building is redrawn with its new data.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (mData.OnlyId != args)
        {
            return;
        }
        RefreshTraps(mType, mapBuilding as TrapAndStatueBase);
    }
    //出发升级
    void OnUplevelBtnClick(GameObject go, PointerEventData eventdata)
    {
        if (mData == null)
        {
            return;
        }
        mUplevelPanel.OpenPanel(null);
        mUplevelPanel.Init(mData);
    }

    //触发进化
    void OnEvolutionBtnClick(GameObject go, PointerEventData eventdata)
    {
        if (mData == null)
        {
            return;
        }
        mEvolutionPanel.OpenPanel(null);
        // The preview model is hidden while the evolution panel is open; OpenModel, registered as
        // that panel's close callback, shows it again.
        mTrapAndTotemModel.gameObject.SetActive(false);
        mEvolutionPanel.Init(mData);
        mEvolutionPanel.SetCloseCallBack(OpenModel);
    }

    void OpenModel()
    {
        mTrapAndTotemModel.gameObject.SetActive(true);
    }

    public void SetCurTotemOrPitefall(OpenTrapListType type, TrapAndStatueBase data)
    {
        mType = type;
        RefreshTraps(mType, data);
    }

    public void RefreshTraps(OpenTrapListType type, TrapAndStatueBase data = null)
    {
        // data must not be null: every display field below is read from it.
        DescText.text = data.Desc;
        NameText.text = data.Name;
        QualityText.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)data.Quality);
        // The level cap is read from config row 100035 + Quality, column "value", and parsed as an
        // int; e.g. Quality 2 reads row 100037, and with LevelNum 7 and a value of 20 the text is
        // "Lv.7/20". int.Parse throws if the stored value is not an integer.
        int quality = int.Parse(Singleton<TableDataManager>.GetInstance().configTable.GetString(100035 + data.Quality, "value"));
        LevelText.text = string.Format("Lv.{0}/{1}", data.LevelNum, quality);
        IsBattleObj.SetActive(data.IsSet);
        gameObject.SetActive(true);
        mType = type;
        // mData must be assigned before SetModel, which takes the model scale from mData rather
        // than from its argument.
        mData = data;
        SetModel(mData);

        OnTaskGuide();
        // Rows from the previously shown building are removed first, so the grid holds only the
        // current building's attributes.
        var trapAttributeItems = AttributeGrid.GetComponentsInChildren<TrapAttributeItem>();
        for (int i = 0; i < trapAttributeItems.Length; i++)
        {
            Destroy(trapAttributeItems[i].gameObject);
        }
        // One row is created per attribute type that GetTypeArr returns for the building's
        // CreateableType.
        var arrT = UIHellper.GetTypeArr(mData.CreateableType);
        var mTrapAttributeItem = Util.LoadResource<GameObject>("Prefab/Control/TrapAttributeItem");
        for (int i = 0; i < arrT.Length; i++)
        {
            var trapAttributeItemGo = Instantiate(mTrapAttributeItem);
            trapAttributeItemGo.transform.SetParent(AttributeGrid.transform);
            trapAttributeItemGo.transform.localScale = Vector3.one;
            trapAttributeItemGo.transform.localRotation = Quaternion.identity;
            trapAttributeItemGo.transform.localPosition = Vector3.zero;

            TrapAttributeItem trapAttributeItem = trapAttributeItemGo.GetComponent<TrapAttributeItem>();
            string str = UIHellper.GetShowNameByType((BuildAttributeType)arrT[i], mData);
            string spritename = UIHellper.GetShowIconByType((BuildAttributeType)arrT[i], mData);
            string afternum = UIHellper.GetShowValuesByBuildData((BuildAttributeType)arrT[i], mData);
            string moreStr = string.Empty;
            // The current value goes into the row's second text and the third text is left empty,
            // so this view shows one value per attribute with no comparison.
            trapAttributeItem.InitInfo(str, afternum, moreStr, spritename);
        }

		Messenger.Broadcast("NOTIFY_OpenTotemUpLevelPanel");
    }

    void OnTaskGuide()
    {
        // During an evolution guide step with the panel opened in a level-up mode, the guide is
        // pointed at the evolution button; during a level-up step with an evolution mode, at the
        // level-up button. Both broadcasts pass TaskGuideType.Totem_Evolution.
        TaskGuideType guideType = Singleton<TaskGuideHandler>.GetInstance().CurGuidetype;
        switch (guideType)
        {
            case TaskGuideType.Trap_Evolution:
            case TaskGuideType.Totem_Evolution:
                if (mType == OpenTrapListType.UPLEVELTRAP || mType == OpenTrapListType.UPLEVELTOTEM)
                {
                    Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Totem_Evolution, mEvolutionBtn.transform);
                }
                break;
            case TaskGuideType.Trap_LvUp:
            case TaskGuideType.Totem_LvUp:
                if(mType == OpenTrapListType.EVOTRAP||mType == OpenTrapListType.EVOTOTEM)
                {
                    Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Totem_Evolution, mUplevelBtn.transform);
                }
                break;
        }
    }

    //关闭按钮
    public void OnCloseBtnClick(GameObject go, PointerEventData eventdata)
    {
        // The panel hides itself and broadcasts OPEN_TOTEM_LIST_PANEL with mType, so listeners
        // receive the mode this panel was last shown in.
        gameObject.SetActive(false);
        print(mType);
        Messenger.Broadcast<OpenTrapListType>("OPEN_TOTEM_LIST_PANEL", mType);
    }

    #region 模仿特价礼包的显示方式

    //读取模型
    public void SetModel(TrapAndStatueBase TempBD)
    {
        int childCount = mTrapAndTotemModel.transform.childCount;
        // Children are destroyed from the last index down, so the indices still to visit stay
        // valid.
        for (int i = childCount - 1; i >= 0; i--)
        {
            Destroy(mTrapAndTotemModel.transform.GetChild(i).gameObject);
        }

        int[] modelFactor_arr = TempBD.uimodelfactor;

        // At least five factors are needed: [0] is the local Y offset and [2] to [4] the Euler
        // rotation. With fewer, the old model is already gone and no new one is created.
        if (modelFactor_arr.Length < 5)
        {
            return;
        }

        // Z is fixed at -900 for every model; only Y comes from the data.
        Vector3 positionOffset = new Vector3(0, modelFactor_arr[0], -900);

        // Scales are stored multiplied by 10000: mUIModelScale[0] = 15000 gives a uniform scale of
        // 1.5, and mUIModelScale[1] scales particle effects the same way.
        float modelScale = mData.mUIModelScale[0] * 1f / 10000;
        Vector3 RotationEuler = new Vector3(modelFactor_arr[2], modelFactor_arr[3], modelFactor_arr[4]);
        GameObject _BuildModel = Instantiate(Util.LoadResource<GameObject>("Prefab/Modules/" + TempBD.uimodel));
        _BuildModel.transform.SetParent(mTrapAndTotemModel.transform);
        _BuildModel.transform.localPosition = positionOffset;
        _BuildModel.transform.localRotation = Quaternion.Euler(RotationEuler);
        Vector3 endValue = new Vector3(modelScale, modelScale, modelScale);
        _BuildModel.transform.localScale = endValue;

        if (_BuildModel.GetComponentInChildren<ParticleScale>() != null)
        {
            _BuildModel.GetComponentInChildren<ParticleScale>().SetScale(mData.mUIModelScale[1] / 10000f);
        }
    }
    #endregion
}
