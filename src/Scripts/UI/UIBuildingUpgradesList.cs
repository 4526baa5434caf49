/*
 * Runs a building catalogue panel with four tabs: defense, function, pitfall and totem.
 * OnOpenPanel picks the first tab from task-guide data, from a one-shot choice in
 * UserGuideWhiteList, or from red-point counts. Defense and function tabs, and pitfall and totem
 * tabs in the map editor, rebuild a horizontal list through RefreshList and IEBulidListLoad. That
 * coroutine adds items over several frames, scrolls to the first item that can be built, and later
 * gives a building guide the screen position of its icon. Outside the editor, pitfall and totem
 * tabs fill a separate container from the player's owned items, sorted by quality. CloseUI
 * restores the default layout and shows the task panel again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;
using System.Linq;
using UnityEngine.EventSystems;

public class UIBuildingUpgradesList : UIPanel
{


    public GameObject ListContainerPanel;
    public GameObject ListContainer;
    public GameObject TrapTotemContainerPanel;
    public GameObject TrapTotemContainer;
    public GameObject BuildingNamePanel;
    public GameObject BuildingUpgradesCanvas;
    public GameObject BtRoot;
    public GameObject BuildingUpgradesPanel;
    public GameObject BuildingUpgradesLimitPanel;
    public GameObject EmptyImage;
    public MainBaseBuildingUpgrade mainBaseBuildingUpgrade;

    public Text EmptyText;
    public Text PitfallAndTotemLimitText;	


    public Button CloseUIBtn;

    public GameObject DefenseBuildingBtn;
    public GameObject FunctionBuildingBtn;
    public GameObject PitfallBuildingBtn;
    public GameObject TotemBuildingBtn;

    public Image ImageDefenseRedBg;
    public Image ImageFunctionRedBg;
    public Image ImagePitfallRedBg;
    public Image ImageTotemRedBg;

    public Text TextDefenseRedNum;
    public Text TextFunctionRedNum;
    public Text TextPitfallRedNum;
    public Text TextTotemRedNum;

    /// <summary>
    /// Position in the list being loaded of the first item whose CanCreate is true. It is -1 when
    /// no such item has been found, and each loader coroutine resets it to -1 once it has used it.
    /// </summary>
    private int mFirstCanCreateBuildIndex = -1;
    private ScrollRect mScroolRect;
    /// <summary>
    /// Raised by each run of IEBulidListLoad. A running load compares its own copy against this
    /// value to learn that a newer load has replaced it.
    /// </summary>
    private int mBuildListLoadVersion = 0;

    /// <summary>
    /// 如果为null则不触发建造引导的show事件
    /// </summary>
    private List<BuildingPanel> mCacheListByShowTaskGuide = null;

    /// <summary>
    /// Registers button clicks and message listeners; OnDestroy removes the same set. mScroolRect
    /// is read from ListContainer's direct parent, so ListContainer must sit right under the
    /// ScrollRect that scrolls it.
    /// </summary>
    void Start()
    {      
        Messenger.AddListener("CLOSE_BUILDIN_UPGRADE_CANVAS", OnCloseUI);
        Messenger.AddListener("RED_POINT_BUILD_CHANGE", SetRedPoints);
        EventTriggerManager.SetClickHandler(CloseUIBtn.gameObject, CloseUI);
        EventTriggerManager.SetClickHandler(DefenseBuildingBtn.gameObject, ShowDefenseBuilding);
        EventTriggerManager.SetClickHandler(FunctionBuildingBtn.gameObject, ShowFunctionBuilding);
        EventTriggerManager.SetClickHandler(PitfallBuildingBtn.gameObject, ShowPitfallBuilding);
        EventTriggerManager.SetClickHandler(TotemBuildingBtn.gameObject, ShowTotemBuilding);
        mScroolRect = ListContainer.transform.parent.GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Hides the task panel while this dialog is open; CloseUI broadcasts true to show it again.
    /// </summary>
    protected override void InitData(DialogData data)
    {
        base.InitData(data);
        Messenger.Broadcast<bool>("TASK_PANEL_CONTROL", false);
    }

    /// <summary>
    /// Left empty because the subscriptions are made in Start and removed in OnDestroy.
    /// </summary>
    protected override void AddEventHandlers()
    {
    }

    /// <summary>
    /// Lets the argument-free CLOSE_BUILDIN_UPGRADE_CANVAS message reach CloseUI, which takes
    /// click-handler arguments.
    /// </summary>
    void OnCloseUI()
    {
        CloseUI(null, null);
    }

    protected override void RemoveEventHandlers()
    {
    }

    /// <summary>
    /// Clears each click handler and message listener added in Start, so that no broadcast reaches
    /// this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CloseUIBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(DefenseBuildingBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(FunctionBuildingBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(PitfallBuildingBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(TotemBuildingBtn.gameObject, null);

        Messenger.RemoveListener("CLOSE_BUILDIN_UPGRADE_CANVAS", OnCloseUI);
        Messenger.RemoveListener("RED_POINT_BUILD_CHANGE", SetRedPoints);
        RemoveEventHandlers();
    }

    /// <summary>
    /// In the map editor only the finger hint is hidden and no tab is chosen. Elsewhere the tab is
    /// chosen in this order: the building type of a task guide, else a forced choice, else the
    /// first category that has a red point. If none applies, the defense tab is shown.
    /// </summary>
    protected override void OnOpenPanel()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            Messenger.Broadcast("NOTIFY_HIDE_FINGER");
            return;
        }

        int guideBuildingType = -1;
        if (CurDialogData != null && CurDialogData.MyTaskGuideData != null)
        {
            int buildingType = TableDataManager.GetInstance().buildingsTable.GetInt(CurDialogData.MyTaskGuideData.ID, "type");
            // A guided building of type 6 opens the function tab (guideBuildingType 1); a guided
            // building of any other type opens the defense tab (guideBuildingType 2). A value of
            // -1 means there is no guide.
            if (buildingType == 6)
            {
                guideBuildingType = 1;
            }
            else
            {
                guideBuildingType = 2;
            }
        }

        // Badge counts are refreshed before any tab is built, so they are current on each opening.
        SetRedPoints();

        // A value of 0 means the tab is chosen automatically. Values 1 to 4 force the defense,
        // function, pitfall or totem tab.
        if (UserGuideWhiteList.OpenCreateBuildingPanelChoose == 0)
        {
            if (guideBuildingType != -1)
            {
                if (guideBuildingType == 1)
                {
                    ShowFunctionBuilding(null, null);
                }
                else
                {
                    ShowDefenseBuilding(null, null);
                }
            }

            else if (RedPonitJudgement.GetInstance().JudgeFunctionBuildRedPoint() > 0)
            {
                ShowFunctionBuilding(null, null);
            }
            else if (RedPonitJudgement.GetInstance().JudgeDefenceBuildRedPoint() > 0)
            {
                ShowDefenseBuilding(null, null);
            }
            else if (RedPonitJudgement.GetInstance().JudgePitfallBuildRedPoint() > 0 && RedPonitJudgement.GetInstance().JudgePitfallStillCanBuild() > 0)
            {
                ShowPitfallBuilding(null, null);
            }
            else if (RedPonitJudgement.GetInstance().JudgeTotemBuildRedPoint() > 0 && RedPonitJudgement.GetInstance().JudgeTotemStillCanBuild() > 0)
            {
                ShowTotemBuilding(null, null);
            }
            else
            {
                ShowDefenseBuilding(null, null);
            }
        }
        else
        {
            switch (UserGuideWhiteList.OpenCreateBuildingPanelChoose)
            {
                case 1:
                    ShowDefenseBuilding(null, null);
                    break;
                case 2:
                    ShowFunctionBuilding(null, null);
                    break;
                case 3:
                    ShowPitfallBuilding(null, null);
                    break;
                case 4:
                    ShowTotemBuilding(null, null);
                    break;
                default:
                    // An unknown value only logs an error, so no tab is built on this opening.
                    GLogger.LogErrInfo("dev", "wrong input");
                    break;
            }
            // Reset so the forced choice applies to a single opening; the next opening picks its
            // tab automatically.
            UserGuideWhiteList.OpenCreateBuildingPanelChoose= 0;
        }

        // Reached on every non-editor path, whichever tab was chosen.
        Messenger.Broadcast("NOTIFY_HIDE_FINGER");
    }

    /// <summary>
    /// Sets the red points.
    /// </summary>
    void SetRedPoints()
    {
        // Defense and function badges show build red-point counts, while pitfall and totem badges
        // below show still-can-build counts. Each badge is hidden when its count is zero or below.
        // Also runs whenever RED_POINT_BUILD_CHANGE is broadcast.
        if (RedPonitJudgement.GetInstance().JudgeDefenceBuildRedPoint() > 0)
        {
            ImageDefenseRedBg.gameObject.SetActive(true);
            TextDefenseRedNum.text = RedPonitJudgement.GetInstance().JudgeDefenceBuildRedPoint().ToString();
        }
        else
        {
            ImageDefenseRedBg.gameObject.SetActive(false);
        }

        if (RedPonitJudgement.GetInstance().JudgeFunctionBuildRedPoint() > 0)
        {
            ImageFunctionRedBg.gameObject.SetActive(true);
            TextFunctionRedNum.text = RedPonitJudgement.GetInstance().JudgeFunctionBuildRedPoint().ToString();
        }
        else
        {
            ImageFunctionRedBg.gameObject.SetActive(false);
        }
        
        if (RedPonitJudgement.GetInstance().JudgePitfallStillCanBuild()>0)
        {
            ImagePitfallRedBg.gameObject.SetActive(true);
            TextPitfallRedNum.text = RedPonitJudgement.GetInstance().JudgePitfallStillCanBuild().ToString();
        }
        else
        {
            ImagePitfallRedBg.gameObject.SetActive(false);
        }


        if (RedPonitJudgement.GetInstance().JudgeTotemStillCanBuild() > 0)
        {
            ImageTotemRedBg.gameObject.SetActive(true);
            TextTotemRedNum.text = RedPonitJudgement.GetInstance().JudgeTotemStillCanBuild().ToString();
        }
        else
        {
            ImageTotemRedBg.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Invoked 0.05 s after IEBulidListLoad finishes adding items, so listeners of
    /// OPEN_CREATE_BUILDING_PANEL run after the list has been filled.
    /// </summary>
    void Delay01()
    {
        Messenger.Broadcast("OPEN_CREATE_BUILDING_PANEL");
    }    

    /// <summary>
    /// Marks the matching tab button as selected through its UIButtonSignal. The checks are
    /// separate ifs, but each value of type matches only one of them.
    /// </summary>
    void OnBtnSelect(BuildwType type)
    {
        if (type == BuildwType.BtDefenseBuilding)
        {
            DefenseBuildingBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
        if (type == BuildwType.BtFunctionBuilding)
        {
            FunctionBuildingBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
        if (type == BuildwType.BtPitfallBuilding)
        {
            PitfallBuildingBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
        if (type == BuildwType.BtTotemBuilding)
        {
            TotemBuildingBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
    }

    /// <summary>
    /// Puts the sub-panels back into their default state, with the list shown, horizontal scrolling
    /// on and the upgrade panels hidden, so the next opening starts from the list view. Then it
    /// closes the dialog and shows the task panel again.
    /// </summary>
    public void CloseUI(GameObject go, PointerEventData eventData)
    {
        BuildingNamePanel.SetActive(false);
        BuildingUpgradesCanvas.SetActive(false);
        BtRoot.SetActive(true);
        ListContainerPanel.SetActive(true);
        ListContainerPanel.GetComponent<ScrollRect>().horizontal = true;
        BuildingUpgradesPanel.SetActive(false);
        BuildingUpgradesLimitPanel.SetActive(false);
        mainBaseBuildingUpgrade.gameObject.SetActive(false);
        ClosePanel(null, null);
        Messenger.Broadcast<bool>("TASK_PANEL_CONTROL", true);
    }  

    /// <summary>
    /// Refreshs the list.
    /// </summary>
    void RefreshList(List<BuildingData> showList)
    {
        for (int i = ListContainer.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(ListContainer.transform.GetChild(i).gameObject);
        }
        GameObject buildingItemTemplate = null;
        if (showList.Count > 0)
        {
            buildingItemTemplate = (GameObject)Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BuildingPanel"));
        }
        mFirstCanCreateBuildIndex = -1;
        // StartCoroutine runs the coroutine up to its first yield right away, so the load version
        // is raised before this call returns.
        StartCoroutine(IEBulidListLoad(showList, buildingItemTemplate));
        ListContainer.transform.localPosition = new Vector2(0, ListContainer.transform.localPosition.y);
    }

    /// <summary>
    /// Finds the list item whose dataId equals the guide's ID and hands the guide the screen
    /// position of its Head icon. The x position is shifted by width times pivot.x, and the y
    /// position sits above the icon. Example: a 100x80 icon with pivot (0.5, 0.5) at screen (400,
    /// 300) gives x 400 and y 300 + 40 + 30 = 370. If no item matches, no callback runs, but the
    /// cache is still dropped.
    /// </summary>
    private void ShowTaskGuideHandler()
    {
        if (mCacheListByShowTaskGuide != null)
        {
            TaskGuideData data = CurDialogData.MyTaskGuideData;
            int guideBuildID = data.ID;
            for (int i = 0; i < mCacheListByShowTaskGuide.Count; i++)
            {
                if (mCacheListByShowTaskGuide[i].mBuildingData.dataId == guideBuildID)
                {
                    RectTransform iconRectTran = mCacheListByShowTaskGuide[i].Head.rectTransform;
                    Vector3 iconpos = UICamera.GetInstance().GetCamera().WorldToScreenPoint(iconRectTran.position);
                    float posX, posY;
                    if (iconRectTran.pivot.x > 0.5f)
                        posX = iconpos.x - iconRectTran.sizeDelta.x * iconRectTran.pivot.x;
                    else if (iconRectTran.pivot.x < 0.5f)
                        posX= iconpos.x + iconRectTran.sizeDelta.x * iconRectTran.pivot.x ;
                    else 
                        posX = iconpos.x;
                    posY = iconpos.y + iconRectTran.sizeDelta.y * iconRectTran.pivot.y + 30;
                    data.Pos = new Vector2(posX, posY);
                    data.PosType = 1;
                    data.CurGo = mCacheListByShowTaskGuide[i].Head.gameObject;
                    data.CallBack1(data);
                    break;
                }
            }
            // Clearing and nulling the cache means the guide is shown once per load; it fires
            // again only if a new load creates a new cache.
            mCacheListByShowTaskGuide.Clear();
            mCacheListByShowTaskGuide = null;
        }
    }

    IEnumerator IEBulidListLoad(List<BuildingData> showList, GameObject buildingItemTemplate)
    {
        // Taking the new version here makes any older load that is still running fail its check
        // after its next wait and stop.
        int loadVersion = ++mBuildListLoadVersion;
        //只有建造引导触发的时候创建缓存用
        if (CurDialogData != null && CurDialogData.MyTaskGuideData != null && CurDialogData.MyTaskGuideData.GuideType == TaskGuideType.Building)
        {
            mCacheListByShowTaskGuide = new List<BuildingPanel>();
        }

        // About one item is added every 0.01 s instead of all at once. Each clone is made before
        // the wait, so a superseded load must destroy the clone it already made.
        for (int i = 0; i < showList.Count; i++)
        {
            GameObject buildingItem = (GameObject)Instantiate(buildingItemTemplate);
            yield return new WaitForSeconds(0.01f);
            // A newer load has started since this one, so this load destroys its pending clone and
            // its own template and stops without touching the container.
            if (loadVersion != mBuildListLoadVersion)
            {
                Destroy(buildingItem);
                Destroy(buildingItemTemplate);
                yield break;
            }
            buildingItem.transform.SetParent(ListContainer.transform);
            buildingItem.transform.localScale = Vector3.one;
            // Keeps the item's x and y after reparenting but forces z to 0.
            buildingItem.transform.localPosition = new Vector3(buildingItem.transform.localPosition.x, buildingItem.transform.localPosition.y, 0);
            buildingItem.transform.localRotation = Quaternion.identity;
            BuildingPanel buildingPanelScript = buildingItem.GetComponent<BuildingPanel>();
            buildingPanelScript.InitBuilding(showList[i]);
            // The first-buildable search is skipped in the map editor, so there the list keeps its
            // start position.
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
            {
                if (buildingItem.GetComponent<BuildingPanel>().CanCreate && mFirstCanCreateBuildIndex == -1)
                {
                    mFirstCanCreateBuildIndex = i;
                }
            }
            buildingItem.name = "BuildingPanel" + showList[i].dataId;

            // Panels are collected only when a building guide created the cache at the start of
            // this load.
            if (mCacheListByShowTaskGuide != null)
            {
                mCacheListByShowTaskGuide.Add(buildingPanelScript);
            }
        }
        // Maps the first buildable position to a fixed horizontal scrollbar value. Example:
        // position 3 gives 0.4491853, and positions 7 to 9 give 1. A position above 9 matches no
        // case, so tempValue keeps the value from an earlier load.
        if (mFirstCanCreateBuildIndex > -1)
        {
            switch(mFirstCanCreateBuildIndex)
            {
                case 0: tempValue = 0f;break;
                case 1: tempValue = 0.1511113f;break;
                case 2: tempValue = 0.2992595f;break;
                case 3: tempValue = 0.4491853f;break;
                case 4: tempValue = 0.6026668f;break;
                case 5: tempValue = 0.7531853f;break;
                case 6: tempValue = 0.9048889f;break;
                case 7: tempValue = 1f;break;
                case 8: tempValue = 1f;break;
                case 9: tempValue = 1f;break;
            }
            mScroolRect.horizontalScrollbar.value = tempValue;
            // Delay02 sets the same value again 0.1 s later and only then shows the guide, so the
            // guide reads the icon position after scrolling.
            Invoke("Delay02",0.1f);
            mFirstCanCreateBuildIndex = -1;
        }

        // The template is a clone made in RefreshList, so destroying it here frees only that
        // clone.
        Destroy(buildingItemTemplate);

        Invoke("Delay01", 0.05f);

        yield return null;
    }
    /// <summary>
    /// Carries the chosen scroll value from IEBulidListLoad to Delay02.
    /// </summary>
    private float tempValue = 0;
    /// <summary>
    /// Runs by name through Invoke, so renaming it means changing the string in IEBulidListLoad as
    /// well.
    /// </summary>
    void Delay02()
    {
        mScroolRect.horizontalScrollbar.value = tempValue;
        ShowTaskGuideHandler();
    }

    /// <summary>
    /// Shows the defense building.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="eventData">Event data.</param>
    public void ShowDefenseBuilding(GameObject go, PointerEventData eventData)
    {
        RefreshPitFallAndTotemLimitText(false);

        ListContainerPanel.SetActive(true);
        TrapTotemContainerPanel.SetActive(false);

        EmptyImage.SetActive(false);
        // Destroy is deferred, but RefreshList then destroys every child of ListContainer
        // immediately anyway.
        foreach (BuildingPanel item in ListContainer.transform.GetComponentsInChildren<BuildingPanel>())
        {
            Destroy(item.gameObject);
        }
        // In the map editor the defense list is followed by the editor-only buildings in the same
        // horizontal list.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            List<BuildingData> list = new List<BuildingData>();
            list.AddRange(BuildingListManager.GetInstance().GetDefenseBuildingList());
            list.AddRange(BuildingListManager.GetInstance().GetEditorBuildingList());
            RefreshList(list);
        }
        else
        {
            RefreshList(BuildingListManager.GetInstance().GetDefenseBuildingList());
        }

        // Each tab switch tells listeners which category is now shown, then highlights its button.
        Messenger.Broadcast<BuildwType>("CREATE_BUILDING_SWITCH_PANEL", BuildwType.BtDefenseBuilding);
        OnBtnSelect(BuildwType.BtDefenseBuilding);
    }

    /// <summary>
    /// Shows the function building.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="eventData">Event data.</param>
    public void ShowFunctionBuilding(GameObject go, PointerEventData eventData)
    {
        RefreshPitFallAndTotemLimitText(false);

        ListContainerPanel.SetActive(true);
        TrapTotemContainerPanel.SetActive(false);

        EmptyImage.SetActive(false);
        foreach (BuildingPanel item in ListContainer.transform.GetComponentsInChildren<BuildingPanel>())
        {
            Destroy(item.gameObject);
        }
        RefreshList(BuildingListManager.GetInstance().GetFunctionBuildingList());

        Messenger.Broadcast<BuildwType>("CREATE_BUILDING_SWITCH_PANEL", BuildwType.BtFunctionBuilding);
        OnBtnSelect(BuildwType.BtFunctionBuilding);
    }
	/// <summary>
	/// Editor variant, shown in the horizontal list. Unlike the public tab methods, it neither
	/// broadcasts the tab switch nor highlights a button.
	/// </summary>
	private void ShowPitfallBuildingInEditor()
    {
        RefreshPitFallAndTotemLimitText(false);

        foreach (BuildingPanel item in ListContainer.transform.GetComponentsInChildren<BuildingPanel>())
        {
            Destroy(item.gameObject);
        }
        RefreshList(BuildingListManager.GetInstance().GetPitfallBuildingList());
    }
    /// <summary>
    /// Shows the puitfall building.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="eventData">Event data.</param>
    public void ShowPitfallBuilding(GameObject go, PointerEventData eventData)
    {
        // In the map editor, pitfalls use the horizontal list with the catalogue's pitfall entries
        // instead of the player's owned pitfalls.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            ListContainerPanel.SetActive(true);
            TrapTotemContainerPanel.SetActive(false);
            ShowPitfallBuildingInEditor();
            return;
        }
        // Type 1 selects the pitfall count and the first heroslots entry for the limit text.
        RefreshPitFallAndTotemLimitText(true, 3, 1);
        
        ListContainerPanel.SetActive(false);
        TrapTotemContainerPanel.SetActive(true);

        foreach (PitfallTotemBuildingPanel item in TrapTotemContainer.transform.GetComponentsInChildren<PitfallTotemBuildingPanel>())
        {
            Destroy(item.gameObject);
        }

        Dictionary<int, TrapAndStatueBase> pitfalls = PlayerData.GetInstance().GetMyAllPitfall();
        // Negating Quality makes OrderBy sort from highest quality to lowest.
        Dictionary<int, TrapAndStatueBase> sortPitfalls = pitfalls.OrderBy(p => -p.Value.Quality).
            ToDictionary(p => p.Key, o => o.Value);
        // An empty collection shows the empty image with its own text string.
        if (sortPitfalls.Count<=0)
        {
            EmptyImage.SetActive(true);
            EmptyText.text = Lang.GetUIString(10650);
        }
        else
        {
            EmptyImage.SetActive(false);
        }
        // Keys are copied into a list so the coroutine can walk the items by position and report
        // that position as the first buildable index.
        List<int> keys = new List<int>();
        keys.AddRange(sortPitfalls.Keys);
        mFirstCanCreateBuildIndex = -1;
        // Stops every coroutine on this component, including a horizontal IEBulidListLoad that is
        // still running, so only this load adds items.
        StopAllCoroutines();
        // The loaded resource itself is passed to the coroutine and cloned there; unlike the
        // horizontal list, no template copy is made or destroyed.
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/TriggerListItem");
        StartCoroutine(IEPitfullListLoad(sortPitfalls, keys, temp));
        Messenger.Broadcast<BuildwType>("CREATE_BUILDING_SWITCH_PANEL", BuildwType.BtPitfallBuilding);
        OnBtnSelect(BuildwType.BtPitfallBuilding);
    }
    /// <summary>
    /// Adds one item per frame, since WaitForSeconds(0f) still waits for a later frame. There is no
    /// version check here; an older load is ended by the StopAllCoroutines call in the tab methods.
    /// </summary>
    IEnumerator IEPitfullListLoad(Dictionary<int, TrapAndStatueBase> pitfalls, List<int> keys, GameObject temp)
    {
        for (int i = 0; i < keys.Count; i++)
        {
            yield return new WaitForSeconds(0f);
            GameObject pitfallPanel = (GameObject)Instantiate(temp);
            pitfallPanel.transform.SetParent(TrapTotemContainer.transform);
            pitfallPanel.transform.localPosition = Vector3.zero;
            pitfallPanel.transform.localScale = Vector3.one;
            pitfallPanel.transform.localRotation = Quaternion.identity;

            pitfallPanel.GetComponent<PitfallTotemBuildingPanel>().Init(pitfalls[keys[i]]);
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
            {
                if (pitfallPanel.GetComponent<PitfallTotemBuildingPanel>().CanCreate && mFirstCanCreateBuildIndex == -1)
                {
                    mFirstCanCreateBuildIndex = i;
                }
            }
        }
        if (mFirstCanCreateBuildIndex > -1)
        {
            // The scroll value is the first buildable position divided by the item count. Example:
            // position 2 of 5 items gives 0.4, and position 0 gives 0.
            TrapTotemContainer.transform.parent.GetComponent<ScrollRect>().verticalScrollbar.value = 1.0f * mFirstCanCreateBuildIndex / keys.Count;
            mFirstCanCreateBuildIndex = -1;
        }
        yield return null;
    }
	/// <summary>
	/// Editor variant for totems, with the same behaviour as ShowPitfallBuildingInEditor but using
	/// the totem catalogue list.
	/// </summary>
	private void ShowTotemBuildingInEditor()
    {
        RefreshPitFallAndTotemLimitText(false);

        foreach (BuildingPanel item in ListContainer.transform.GetComponentsInChildren<BuildingPanel>())
        {
            Destroy(item.gameObject);
        }
        RefreshList(BuildingListManager.GetInstance().GetTotemBuildingList());
    }
    /// <summary>
    /// Shows the totem building.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="eventData">Event data.</param>
    public void ShowTotemBuilding(GameObject go, PointerEventData eventData)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            ListContainerPanel.SetActive(true);
            TrapTotemContainerPanel.SetActive(false);
            ShowTotemBuildingInEditor();
            return;
        }
        // Type 2 selects the totem count and the second heroslots entry.
        RefreshPitFallAndTotemLimitText(true, 4, 2);

        ListContainerPanel.SetActive(false);
        TrapTotemContainerPanel.SetActive(true);

        foreach (PitfallTotemBuildingPanel item in TrapTotemContainer.transform.GetComponentsInChildren<PitfallTotemBuildingPanel>())
        {
            Destroy(item.gameObject);
        }

        var totems = PlayerData.GetInstance().GetMyAllTotem();
        // Sorted by descending quality, the same way as pitfalls.
        var sortTotems = totems.OrderBy(p => -p.Value.Quality).
            ToDictionary(p => p.Key, o => o.Value);

        if (sortTotems.Count <= 0)
        {
            EmptyImage.SetActive(true);
            EmptyText.text = Lang.GetUIString(10651);
        }
        else
        {
            EmptyImage.SetActive(false);
        }
        List<int> keys = new List<int>();
        keys.AddRange(sortTotems.Keys);
        mFirstCanCreateBuildIndex = -1;
        StopAllCoroutines();
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/TriggerListItem");
        StartCoroutine(IETotemListLoad(sortTotems, keys, temp));
        Messenger.Broadcast<BuildwType>("CREATE_BUILDING_SWITCH_PANEL", BuildwType.BtTotemBuilding);
        OnBtnSelect(BuildwType.BtTotemBuilding);
    }
    /// <summary>
    /// Same per-frame loading and scrolling as IEPitfullListLoad, applied to totems.
    /// </summary>
    IEnumerator IETotemListLoad(Dictionary<int, TrapAndStatueBase> totems, List<int> keys, GameObject temp)
    {
        for (int i = 0; i < keys.Count; i++)
        {
            yield return new WaitForSeconds(0f);
            GameObject pitfallPanel = (GameObject)Instantiate(temp);
            pitfallPanel.transform.SetParent(TrapTotemContainer.transform);
            pitfallPanel.transform.localPosition = Vector3.zero;
            pitfallPanel.transform.localScale = Vector3.one;
            pitfallPanel.transform.localRotation = Quaternion.identity;

            pitfallPanel.GetComponent<PitfallTotemBuildingPanel>().Init(totems[keys[i]]);
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.MapEditor)
            {
                if (pitfallPanel.GetComponent<PitfallTotemBuildingPanel>().CanCreate && mFirstCanCreateBuildIndex == -1)
                {
                    mFirstCanCreateBuildIndex = i;
                }
            }
        }
        if (mFirstCanCreateBuildIndex > -1)
        {
            TrapTotemContainer.transform.parent.GetComponent<ScrollRect>().verticalScrollbar.value = 1.0f * mFirstCanCreateBuildIndex / keys.Count;
            mFirstCanCreateBuildIndex = -1;
        }
        yield return null;
    }

    /// <summary>
    /// 刷新陷井和图腾的数目限制ui提示
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="type">0：其他，1：陷阱，2:图腾</param>
    private void RefreshPitFallAndTotemLimitText(bool isShow, int hightID = 0, int type = 0)
    {
        // Hides the limit text for any tab other than pitfall or totem.
        if (!isShow)
        {
            PitfallAndTotemLimitText.gameObject.SetActive(false);
            return;
        }
        PitfallAndTotemLimitText.gameObject.SetActive(true);

        // When the ID is 0, arrHeroNum stays a new two-element array of zeros, so the limit shows
        // as "/0". Otherwise the heroslots array must have at least two entries for the totem
        // case.
        int tiejiangBuildingID = PlayerData.GetInstance().GetTieJiangPuBuildingID();
        int[] arrHeroNum = new int[2];
        if (tiejiangBuildingID != 0)
        {
            arrHeroNum = TableDataManager.GetInstance().buildingsTable.GetIntArray(tiejiangBuildingID, "heroslots");
        }

        // The text is the formatted placed count followed by "/" and the limit. Example: 2
        // pitfalls placed with heroslots [5, 3] ends in "2/5". With type 0 and isShow true, the
        // text is shown without being changed.
        if (type == 1)
        {
            PitfallAndTotemLimitText.text = string.Format(Lang.GetUIString(10643), PlayerData.GetInstance().GetAlreadyPlacedPitfallNum().ToString()) + "/" + arrHeroNum[0];
        }
        else if (type == 2)
        {
            PitfallAndTotemLimitText.text = string.Format(Lang.GetUIString(10652), PlayerData.GetInstance().GetAlreadyPlacedTotemNum().ToString()) + "/" + arrHeroNum[1];
        }
    }
}
