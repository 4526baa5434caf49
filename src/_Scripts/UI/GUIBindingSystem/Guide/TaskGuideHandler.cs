/*
 * Turns a task's guide type into a TaskGuideData and uses one lazily created TaskGuideCanvas to
 * point the player at either a scene building or a main-UI button. Show picks the path: building
 * guides go through BuildingGuide, which finds the target, moves the camera to it and then either
 * places an arrow or advances the canvas. Button guides go through OnFunctionGuide, which places
 * an arrow above the button once the panel tween or the canvas show has finished, then hooks a
 * one-shot click handler. mData holds the guide in progress across these callbacks. CallBack1
 * decides what happens after the target is clicked: OnWait only stores the data, while
 * OnChekNextStep waits for the "CHECK_NEXT_TASK_GUIDE_STEP" message.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;

public class TaskGuideHandler:Common.Base.Singleton<TaskGuideHandler>
{
    private TaskGuideCanvas mTgc;
    private TaskGuideData mData;

    /// <summary>
    /// Builds a Combat_Defense guide by hand and sends it straight to BuildingGuide. It skips Show,
    /// so TaskGuide.isRun is not set and the 1600 height is not passed.
    /// </summary>
    public void Test()
    {
        TaskGuideData data = new TaskGuideData();
        data.PreName = PanelName.Task;
        data.GuideType = TaskGuideType.Combat_Defense;
        data.DataList.Add(TaskGuideType2.OPEN_BUILD_INFO);
        BuildingGuide(data);
    }

    /// <summary>
    /// Returns true if any building in the upgrading list shares the id's group, meaning the id
    /// with its last two digits dropped by integer division. For example, 60305 / 100 = 603 and
    /// 60301 / 100 = 603, so they match. An empty list returns false.
    /// </summary>
    private bool OnCheckBuildingQueue(int id)
    {
        List<MapBuilding> buildings = Common.Base.Singleton<PlayerData>.GetInstance().GetUpgradingBuilding();
        bool isHas = false;
        if (buildings.Count > 0)
        {
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].dataId / 100 == id / 100)
                {
                    isHas = true;
                    break;
                }
            }
        }
        return isHas;
    }

    /// <summary>
    /// Entry point from a task. It maps the task's Guide value to a guide type, fills the step list
    /// and target, and hands the result to BuildingGuide, OnFunctionGuide or the canvas directly.
    /// </summary>
    public void Show(TaskData data)
    {
        // A null task, or a call while a guide is already running, disposes the canvas instead of
        // queueing. A second Show therefore cancels the active guide.
        if (data == null || TaskGuide.isRun)
        {
            TaskGuide.OnDispose();
            return;
        }
        // The flag is set before the switch, so it is already true on every early return below.
        TaskGuide.isRun = true;
        bool isAdd = true;
        // data.Guide must hold a TaskGuideType value. Any other value falls through to the default
        // branch.
        TaskGuideType guideType = (TaskGuideType)data.Guide;
        TaskGuideData guideData = new TaskGuideData();
        guideData.PreName = PanelName.Task;
        guideData.GuideType = guideType;
        switch (guideData.GuideType)
        {
            // Hero guide types return here without building or showing anything.
            case TaskGuideType.Hero:
            case TaskGuideType.Hero_LvUp:
            case TaskGuideType.Hero_QualityUp:
            case TaskGuideType.Hero_SkillUp:
                return;
            case TaskGuideType.Treasure_Upgrade:
            case TaskGuideType.Treasure_Upgrade_LvUp:
            case TaskGuideType.Treasure_Upgrade_Evolution:
                // ID is the building data id that BuildingGuide passes to GetBuildingByDataId to
                // find the target building.
                guideData.ID = 60501;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                // The plain Treasure_Upgrade type keeps only the Open_Building_Check step.
                if (guideType == TaskGuideType.Treasure_Upgrade_LvUp)
                {
                    guideData.DataList.Add(TaskGuideType2.Treasure_Upgrade_LvUp);
                    guideData.DataList.Add(TaskGuideType2.Treasure_Upgrade_LvUp_1);
                }
                else if (guideType == TaskGuideType.Treasure_Upgrade_Evolution)
                {
                    guideData.DataList.Add(TaskGuideType2.Treasure_Upgrade_Evolution);
                    guideData.DataList.Add(TaskGuideType2.Treasure_Upgrade_Evolution_1);
                }
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Resource_Upgrade:
                guideData.ID = 60301;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                guideData.DataList.Add(TaskGuideType2.Resource_Upgrade);
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Tavern_Recruit:
                guideData.ID = 62001;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                BuildingGuide(guideData);
                break;
            case TaskGuideType.Captain:
            case TaskGuideType.Captain_LvUp:
            case TaskGuideType.Captain_SkillUp:
                guideData.ID = 70201;
                // The plain Captain type sets no CallBack1. Clicking the portal then disposes the
                // canvas instead of waiting.
                if (guideType == TaskGuideType.Captain_LvUp)
                {
                    guideData.CallBack1 = OnWait;
                    guideData.DataList.Add(TaskGuideType2.Captain_LvUp);
                }
                else if (guideType == TaskGuideType.Captain_SkillUp)
                {
                    guideData.CallBack1 = OnWait;
                    guideData.DataList.Add(TaskGuideType2.Captain_SkillUp);
                }
                // For captain types, BuildingShowComplete scales this height and adds it to the
                // target's world y before projecting the arrow position.
                BuildingGuide(guideData, 1600);
                break;
            case TaskGuideType.Registration:
                // When no UIMain instance exists, no guide is shown and the switch simply ends.
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().SignButton.gameObject;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Combat_Pve:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().MapButton.gameObject;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Combat_Iron_Throne:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().MapButton.gameObject;
                    guideData.DataList.Add(TaskGuideType2.Move_Steel_Throne);
                    // ClickInjectButton calls OnChekNextStep after the map button is clicked. That
                    // subscribes DoCheckNextStep to the next-step message.
                    guideData.CallBack1 = OnChekNextStep;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Combat_Reward:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().MapButton.gameObject;
                    guideData.DataList.Add(TaskGuideType2.Offer_A_Reward);
                    guideData.CallBack1 = OnChekNextStep;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Combat_Defense:
                // Redundant with the assignment before the switch, but it keeps this branch
                // explicit. BuildingGuide locates the defense target by tag, not by ID.
                guideData.GuideType = TaskGuideType.Combat_Defense;
                guideData.DataList.Add(TaskGuideType2.OPEN_BUILD_INFO);
                BuildingGuide(guideData, 1600);
                break;
            case TaskGuideType.Holy_Clifford:
                guideData.ID = 60401;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                BuildingGuide(guideData);
                break;
            case TaskGuideType.Game_of_Thrones:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().MapButton.gameObject;
                    guideData.DataList.Add(TaskGuideType2.Game_of_Thrones);
                    guideData.DataList.Add(TaskGuideType2.Game_of_Thrones_1);
                    // DataList accepts duplicates, so this step is stored twice as two separate
                    // entries.
                    guideData.DataList.Add(TaskGuideType2.Game_of_Thrones_1);
                    guideData.CallBack1 = OnChekNextStep;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Big_Map_Journal:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().MapButton.gameObject;
                    guideData.DataList.Add(TaskGuideType2.Big_Map_Journal);
                    guideData.CallBack1 = OnChekNextStep;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Hero_Tale:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().LegendBtn.gameObject;
                    guideData.CallBack1 = OnWait;
                    guideData.DataList.Add(TaskGuideType2.Hero_Tale);
                    guideData.DataList.Add(TaskGuideType2.Hero_Tale);
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Family:
                guideData.ID = 60601;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                BuildingGuide(guideData);
                break;
            case TaskGuideType.Family_Sign:
                guideData.ID = 60601;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                // The family state is read once, when the guide is built. Players outside a family
                // get a join step instead of the action step.
                if (!Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily)
                {
                    guideData.DataList.Add(TaskGuideType2.Family_Join);
                }
                else
                {
                    guideData.DataList.Add(TaskGuideType2.Family_Sign);
                }
                BuildingGuide(guideData);
                break;
            case TaskGuideType.Family_Donate:
                guideData.ID = 60601;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                if (!Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily)
                {
                    guideData.DataList.Add(TaskGuideType2.Family_Join);
                }
                else
                {
                    guideData.DataList.Add(TaskGuideType2.Family_Donate);
                    guideData.DataList.Add(TaskGuideType2.Family_Donate);
                }
                BuildingGuide(guideData);
                break;
            case TaskGuideType.Family_Assistance:
                guideData.ID = 60601;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                if (!Common.Base.Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily)
                {
                    guideData.DataList.Add(TaskGuideType2.Family_Join);
                }
                else
                {
                    guideData.DataList.Add(TaskGuideType2.Family_Assistance);
                    guideData.DataList.Add(TaskGuideType2.Family_Assistance_1);
                    guideData.DataList.Add(TaskGuideType2.Family_Assistance_1);
                }
                BuildingGuide(guideData);
                break;
            case TaskGuideType.Trap_Totem:
                guideData.ID = 60201;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Trap_LvUp:
                guideData.ID = 60201;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                // The trap and totem guides use OnWait, so after the building is reached the
                // handler only remembers mData. Later steps are driven from elsewhere.
                guideData.CallBack1 = OnWait;
                guideData.DataList.Add(TaskGuideType2.Trap_LvUp);
                guideData.DataList.Add(TaskGuideType2.Trap_Totem_Item);
                guideData.DataList.Add(TaskGuideType2.Trap_LvUp);
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Trap_Evolution:
                guideData.ID = 60201;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                guideData.CallBack1 = OnWait;
                guideData.DataList.Add(TaskGuideType2.Trap_Evolution);
                guideData.DataList.Add(TaskGuideType2.Trap_Totem_Item);
                guideData.DataList.Add(TaskGuideType2.Trap_Evolution);
                guideData.DataList.Add(TaskGuideType2.Trap_Evolution);
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Totem_LvUp:
                guideData.ID = 60201;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                guideData.CallBack1 = OnWait;
                guideData.DataList.Add(TaskGuideType2.Totem_LvUp);
                guideData.DataList.Add(TaskGuideType2.Trap_Totem_Item);
                guideData.DataList.Add(TaskGuideType2.Totem_LvUp);
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Totem_Evolution:
                guideData.ID = 60201;
                guideData.DataList.Add(TaskGuideType2.Open_Building_Check);
                guideData.CallBack1 = OnWait;
                guideData.DataList.Add(TaskGuideType2.Totem_Evolution);
                guideData.DataList.Add(TaskGuideType2.Trap_Totem_Item);
                guideData.DataList.Add(TaskGuideType2.Totem_Evolution);
                guideData.DataList.Add(TaskGuideType2.Totem_Evolution);
                this.BuildingGuide(guideData);
                break;
            case TaskGuideType.Add_Friend:
                if (MonoSceneSingleton<UIMain>.GetInstance() != null)
                {
                    guideData.CurGo = MonoSceneSingleton<UIMain>.GetInstance().FrdButton.gameObject;
                    guideData.DataList.Add(TaskGuideType2.Add_Friend);
                    guideData.CallBack1 = this.OnWait;
                    OnFunctionGuide(guideData);
                }
                break;
            case TaskGuideType.Building:
                // Requires data.Parameter to hold at least one element. An empty array throws
                // here.
                guideData.ID = data.Parameter[0];
                // If a building of the same group is already upgrading, the guide points at the
                // existing building instead of opening the build panel.
                if (OnCheckBuildingQueue(data.Parameter[0]))
                {
                    isAdd = false;
                    this.BuildingGuide(guideData);
                    break;
                }
                else
                {
                    // If nothing is queued, the canvas is shown and, once shown, the Building
                    // panel opens with guideData wrapped in a DialogData. ShowArrow is stored as
                    // the continuation for that panel.
                    guideData.CallBack1 = this.TaskGuide.ShowArrow;
                    this.TaskGuide.Show(guideData, () =>
                    {
                        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Building, new DialogData(guideData));
                    });
                }
                break;
            case TaskGuideType.Building_Upgrade:
                guideData.ID = data.Parameter[0];
                guideData.DataList.Add(TaskGuideType2.Open_Building_Level_Up);
                this.BuildingGuide(guideData);
                break;
            // Unknown guide types dispose the canvas so no partial guide stays on screen.
            default:
                isAdd = false;
                TaskGuide.OnDispose();
                break;
        }
        if (!isAdd)
        {
            return;
        }
    }

    /// <summary>
    /// Stores the guide, then delays arrow placement until the main panel has finished unfolding. A
    /// positive tween time is converted to milliseconds for the timer, for example 0.3 becomes 300.
    /// Otherwise placement waits for the canvas Show callback.
    /// </summary>
    public void OnFunctionGuide(TaskGuideData data)
    {
        mData = data;
        // The stored message value must be a boxed float, because unboxing to float throws for any
        // other boxed type.
        float tweenTime = (float)Messenger.RequireValue("UNFOLD_FUNCTION_PANEL");
        if(tweenTime > 0)
        {
            TaskGuide.Show(data);
            Common.Base.TimerManager.AddTimer((uint)(tweenTime * 1000), 0, () => {
                DoFunctionGuideHandler(data);
            });
        }
        else
        {
            TaskGuide.Show(data, () =>
            {
                DoFunctionGuideHandler(data);
            });
        }       
    }

    /// <summary>
    /// Computes where the arrow goes over the target button, shows it, and makes the button's next
    /// click continue the guide.
    /// </summary>
    private void DoFunctionGuideHandler(TaskGuideData data)
    {
        mData = data;
        Vector3 orignalVec = data.CurGo.transform.localPosition;
        Vector2 pos;
        // The button's world position is projected to screen space with the UI camera. It is then
        // mapped into the guide canvas's local space using the canvas's own world camera.
        Vector3 vec = MonoSceneSingleton<UICamera>.GetInstance().GetCamera().WorldToScreenPoint(data.CurGo.transform.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(TaskGuide.tf, vec, TaskGuide.canvas.worldCamera, out pos);
        RectTransform rt = data.CurGo.GetComponent<RectTransform>();
        // The arrow is lifted above the button by half the arrow height, the full button height
        // and 20 units. For example, with an arrow 80 high and a button 100 high, y rises by 40 +
        // 100 + 20 = 160.
        pos.Set(pos.x, pos.y + TaskGuide.rtArrow.sizeDelta.y * 0.5f + rt.sizeDelta.y + 20);
        data.Pos = pos;
        data.PosType = 1;
        TaskGuide.ShowArrow(data);
        // The lambda captures this guide's data, so the click continues the guide it was created
        // for even if mData changes later.
        EventTriggerManager.InjectClickHandler(data.CurGo, (go) => {
           ClickInjectButton(go, data);
        });
    }

    /// <summary>
    /// Runs when the guided button is clicked. If CallBack1 is set it continues the guide,
    /// otherwise the canvas is disposed.
    /// </summary>
    private void ClickInjectButton(GameObject go,TaskGuideData data)
    {
        if(data.CallBack1 != null)
        {
            // For Hero_Tale, the arrow is hidden before OnWait runs, so nothing points at the
            // button while the guide waits.
            if (data.GuideType == TaskGuideType.Hero_Tale)
            {                
                TaskGuide.goArrow.SetActive(false);
            }
            data.CallBack1(data);
        }
        else
        {
            TaskGuide.OnDispose();
        }
        // Injecting null removes the handler, so the guide reacts only to the first click.
        EventTriggerManager.InjectClickHandler(go, null);
    }

    /// <summary>
    /// The canvas prefab is instantiated on first access and reused after that. Unity's overloaded
    /// null check also makes a destroyed canvas count as null, so it is recreated on the next
    /// access.
    /// </summary>
    public TaskGuideCanvas TaskGuide
    {
        get
        {
            if (mTgc == null)
            {
                mTgc = GameObject.Instantiate(Util.LoadResource<TaskGuideCanvas>("Prefab/Control/TaskGuideCanvas"));
            }
            return mTgc;
        }
    }

    public TaskGuideType CurGuidetype
    {
        get
        {
            // Returns (TaskGuideType)(-1) as a sentinel while no guide data is held, for example
            // after ClearData.
            return mData != null ? mData.GuideType : (TaskGuideType)(-1);
        }

    }

    /// <summary>
    /// Arms a one-shot wait for the "CHECK_NEXT_TASK_GUIDE_STEP" message. Removing before adding
    /// prevents DoCheckNextStep from being registered twice when this is called repeatedly.
    /// </summary>
    public void OnChekNextStep(TaskGuideData data)
    {
        mData = data;
        Messenger.RemoveListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", DoCheckNextStep);
        Messenger.AddListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", DoCheckNextStep);
    }

    /// <summary>
    /// Both message arguments are ignored. It re-shows the current guide, advances it through
    /// OnDelay, and unsubscribes so later messages do nothing.
    /// </summary>
    private void DoCheckNextStep(TaskGuideType guiType, Transform tf = null)
    {
        if (mData != null)
        {
            TaskGuide.Show(mData, OnDelay);
            Messenger.RemoveListener<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", DoCheckNextStep);
        }
    }

    /// <summary>
    /// Uses mData at the time the canvas finishes showing. If ClearData ran in between, this throws
    /// a NullReferenceException.
    /// </summary>
    private void OnDelay()
    {
        TaskGuide.OnChekNextStep(mData.GuideType);
    }

    /// <summary>
    /// Used as CallBack1 when the guide should pause. It only records the data, and nothing here
    /// advances the guide afterwards.
    /// </summary>
    private void OnWait(TaskGuideData data)
    {
        mData = data;
    }

    /// <summary>
    /// Resolves the scene object for a building guide and shows the canvas, then hands off to
    /// BuildingShowComplete for the camera move.
    /// </summary>
    private void BuildingGuide(TaskGuideData data, int height = 0)
    {
        mData = data;
        // Clears every BuildingEditor selection so no earlier selection stays active while the
        // guide drives the camera and clicks.
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(null);
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedBusinessman(null);
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedHeartTree(null);
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedCarriage(null);
        Common.Base.Singleton<BuildingEditor>.GetInstance().SetCurSelectedFlag(null);
        List<MapBuilding> buildings = new List<MapBuilding>();
        GameObject go = null;
        // Captain types use a fixed scene path and Combat_Defense uses a tag. Neither reads
        // data.ID, and the building list stays empty for both.
        if (data.GuideType == TaskGuideType.Captain || data.GuideType == TaskGuideType.Captain_LvUp || data.GuideType == TaskGuideType.Captain_SkillUp)
        {
            go = GameObject.Find("Scene/model/m_b_longxue_01 (1)");
        }
        else if (data.GuideType == TaskGuideType.Combat_Defense)
        {
            // Requires an object with this tag to exist. If none does, go is null and the next
            // line throws.
            go = GameObject.FindGameObjectWithTag("Main_WangGuoFangShou");
            FlagController flagController = go.transform.GetComponent<FlagController>();
            flagController.ShowHandlePanel();
        }
        else
        {
            // All buildings with the guide's data id are returned, so more than one candidate is
            // possible.
            buildings = Common.Base.Singleton<PlayerData>.GetInstance().GetBuildingByDataId(data.ID);
        }
        // If neither a building nor a fixed object is found, nothing is shown and the canvas is
        // left as it is.
        if (buildings.Count > 0 || go != null)
        {
            // The candidates are ordered by LevelNum through Util.AutoSort, and the first one
            // after sorting becomes the target.
            buildings = Util.AutoSort<MapBuilding>(buildings, new MemberInfoStringBool[1]
            {
                new MemberInfoStringBool("LevelNum", true)
            });
            MapBuilding building = null;
            if (buildings != null && buildings.Count > 0)
            {
                building = buildings[0];
            }
            if (building != null || go != null)
            {
                if (go == null)
                {
                    // The building's instance id is resolved to its scene GameObject. This can
                    // return null, which leads to the error branch below.
                    go = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuilding(building.id);
                }
                Camera camera = Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().GetCamera();
                if (camera != null && go != null)
                {
                    TaskGuide.Show(data);
                    BuildingShowComplete(data, height, camera, go);
                }
                else
                {
                    TaskGuide.OnDispose();
                    // The log prints "go is null" as the id whenever no MapBuilding was chosen,
                    // which is the case for the captain and defense paths.
                    Debug.LogError(string.Format("not found buiding, id:{0}", building == null ? "go is null" : building.id.ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Opens the chosen building, moves the camera to it, and when the move completes either places
    /// an arrow or tells the canvas to advance.
    /// </summary>
    private void BuildingShowComplete(TaskGuideData data,int height,Camera camera,GameObject go)
    {
        // Captain and defense targets are not clicked here. The defense flag panel was already
        // opened in BuildingGuide.
        if (data.GuideType == TaskGuideType.Captain || data.GuideType == TaskGuideType.Captain_LvUp || data.GuideType == TaskGuideType.Captain_SkillUp || data.GuideType == TaskGuideType.Combat_Defense)
        {
                 
        }
        else
        {
            Building bd = go.GetComponent<Building>();
            // Simulates releasing a click on the building with no specific click type, so its
            // normal mouse-up handling runs before the camera move.
            bd.MouseUpInNotFightScene(BuildingClickType.NONE);
        }
        camera.GetComponent<CameraController>().BeginCameraAutoMoveForGuide(go, 2000, null, delegate
        {
            Vector3 vec = go.transform.position;
            // Only captain types place an arrow here. They also hook the portal's click callback
            // so that touching it runs CallBack1, or disposes the canvas when CallBack1 is null.
            if (data.GuideType == TaskGuideType.Captain || data.GuideType == TaskGuideType.Captain_LvUp || data.GuideType == TaskGuideType.Captain_SkillUp)
            {
                ScenePortalController spController = go.GetComponent<ScenePortalController>();
                spController.TaskGuideHandlerCallBack = (tf) =>
                {
                    if (data.CallBack1 != null)
                    {
                        data.CallBack1(data);
                    }
                    else
                    {
                        TaskGuide.OnDispose();
                    }
                };
                // The height is scaled by the expand factor before being added in world units. For
                // example, 1600 with a factor of 0.01 raises y by 16.
                vec.Set(vec.x, vec.y + height * Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor(), vec.z);
                data.CurGo = go;
                Vector2 pos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(TaskGuide.canvas.transform as RectTransform, camera.WorldToScreenPoint(vec), TaskGuide.canvas.worldCamera, out pos);
                data.Pos = pos;
                data.PosType = 1;
                TaskGuide.ShowArrow(data);
            }
            else
            {
                // Every non-captain type, including Combat_Defense, lets the canvas advance to its
                // next step instead of placing an arrow here.
                TaskGuide.OnChekNextStep(data.GuideType);
            }
        });
    }

    public void Close()
    {
        // Reading TaskGuide instantiates the canvas when none exists, so this check passes in
        // ordinary cases and a fresh canvas may be created only to be disposed.
        if(TaskGuide != null)
        {
            TaskGuide.OnDispose();
        }
    }

    /// <summary>
    /// Drops the current guide. CurGuidetype then returns the -1 sentinel, and pending OnDelay or
    /// DoCheckNextStep calls find no data.
    /// </summary>
    public void ClearData()
    {
        mData = null;
    }
}

/// <summary>
/// Mutable description of one guide, shared by reference between the handler, the canvas and the
/// stored callbacks. Changes made in one callback are seen by the others.
/// </summary>
public class TaskGuideData
{
    public PanelName PreName;
    public int ID;
    public TaskGuideType GuideType;
    /// <summary>
    /// Pos is in the guide canvas's local space and is set by the handler just before ShowArrow.
    /// </summary>
    public Vector2 Pos;
    public int PosType;
    public float Height;
    public GameObject CurGo;
    public Vector2 Scale = Vector2.one;
    /// <summary>
    /// The list is created per instance, so callers can Add steps right away. Entries keep their
    /// insertion order and duplicates.
    /// </summary>
    public List<TaskGuideType2> DataList = new List<TaskGuideType2>();
    public Callback Callback0;
    /// <summary>
    /// Called with this same data object as its argument, either after the guided target is clicked
    /// or as the canvas's continuation.
    /// </summary>
    public Callback<TaskGuideData> CallBack1;
    public Callback CallBack2;
}
