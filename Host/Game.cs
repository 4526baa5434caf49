// The host's part of Unity: where the data is, what each scene holds, and the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the game's scenes from the Scenes table and paces frames. Start registers one builder per
/// scene with PlayerLoop and loads init. Frame, Frames and Until advance time. Find resolves
/// hierarchy paths, both for the table's '@' values and for callers.
/// </summary>
public static class Game
{
    // The squad screen (UISquadCanvas) at a path: under SquadUIBridge in each scene whose panels send a squad to a fight,
    // and in King's Defence's fight for its battle settings.
    static (string path, string[] parts)[] SquadCanvas(string at) =>
    [
        (at, new[] { "Canvas", "UISquadCanvas", "UISquadCanvas.FourSonPanels=ShowNowSettingPnl,UIBattleCommandersListPanel,UIBattleHerosListPanel,UIBattbleTreasureListPanel",
            "hide=UIBattleCommandersListPanel,UIBattleHerosListPanel,UIBattbleTreasureListPanel,ShowNowSettingPnl" }),
        (at + "/ShowNowSettingPnl", new[] { "ShowNowSettingPnl.bateleTreasures=Treasure_0,Treasure_1,Treasure_2,Treasure_3", "hide=mResurrectionCommandPanel,ImageCommanderDeathBg,CommanderDeathLabel",
            "under=CommanderDeathLabel:SpeedBtn,siliderTime,txtDeathDesc" }),
        (at + "/UIBattleCommandersListPanel", new[] { "UIBattleCommandersListPanel.ShowNowSettingPanel=@" + at + "/ShowNowSettingPnl" }),
        (at + "/UIBattleHerosListPanel", new[] { "UIBattleHerosListPanel.ShowNowSettingPanel=@" + at + "/ShowNowSettingPnl" }),
        (at + "/UIBattbleTreasureListPanel", new[] { "UIBattbleTreasureListPanel.ShowNowSettingPanel=@" + at + "/ShowNowSettingPnl" })
    ];

    /// <summary>
    /// The bridge entry comes before the canvas entries, so the SquadBridge root is made before its
    /// children are looked up. The same list is spliced into the grassland, map and family_map
    /// scenes.
    /// </summary>
    static readonly (string path, string[] parts)[] Squad = [("SquadBridge", new[] { "SquadUIBridge" }), .. SquadCanvas("SquadBridge/SquadCanvas")];

    // The alerts (each scene): the alert that each message copies and the dialogue panel with its parts; the code shows them.
    static readonly string[] Alert = { "Canvas", "AlertMessage", "hide=MessageAlert,ImagedMessagePanel", "under=ImagedMessagePanel:CharacterImage,WordBack,WordText,WordPanel" };

    // Scene name -> its objects (a root, or "Root/child" below one) and what each holds, in the scene's order
    // (build index = place in the table, init = 0): a component type name (the game's, else Unity's), "Type.member=value"
    // for a value the scene gives a component, "tag=..", "position=x,y,z", "rotation=x,y,z", "scale=x,y,z", "hide=a,b" (children inactive at start),
    // "listen=field.event>Type.Method" (a persistent listener; field: one of the target's, or a component of the object itself;
    // target: the object's component of that type, else the one in the scene or kept across scenes), "fields=Type:a,b" (the
    // component's fields that hold an object; the others hold none), "under=p:a,b" (children the child p holds).
    static readonly (string scene, (string path, string[] parts)[] objects)[] Scenes =
    {
        ("init", new[] { ("MonoSingleton", new[] { "VersionManager", "TimerRunner", "FightCommandPlayer", "GuideCanvasController",
                "GuideCanvasController.CameraEndPosForEnterFightScene=-2970,4200,-2970", "GuideCanvasController.CameraEndPos1=-2970,4200,-2970",
                "GuideCanvasController.MyDragonAppearPos=0,0,8400", "hide=ImagedMessagePanel,ArrowImage",
                "under=ImagedMessagePanel:CharacterImage,WordBack,WordText,WordPanel" }), ("UISplash", new[] { "UISplash" }),
            ("InitSceneCanvas", new[] { "Canvas", "InitSceneCanvas" }) }),
        ("login", new[] { ("SceneConfig", new[] { "SceneConfig", "SceneConfig.type=Login" }),
            ("LoginCanvas", new[] { "Canvas", "UILogin" }), ("LoginCanvas/NoticePanel", new[] { "under=mServerList:mSerVerListGird" }) }),
        ("loading", new[] { ("SceneConfig", new[] { "SceneConfig", "SceneConfig.type=LODING" }),
            ("LoadingCanvas", new[] { "Canvas", "UILoading" }),
            ("LoadingCanvas/MPvPLoadingCanvas", new[] { "PvPLoadingCanvas", "PvPLoadingCanvas.imgFlags=imgFlagMy,imgFlagEnemy" }) }),
        ("fight_base_grassland_new", [ ("SceneConfig", new[] { "SceneConfig", "SceneConfig.type=Main", "SceneConfig.CameraMaxY=6300", "SceneConfig.CameraMinY=2100",
                "SceneConfig.CameraDefaultPos=-2970,4200,-2970", "SceneConfig.LeftDistanceFromMapCenter=19800", "SceneConfig.RightDistanceFromMapCenter=19800",
                "SceneConfig.UpDistanceFromMapCenter=19800", "SceneConfig.DownDistanceFromMapCenter=19800" }),
            ("SceneConfig/SceneGridPlane", new[] { "GridPlane", "scale=2800,1,2800" }),
            ("Land", new[] { "plain", "Land", "BoxCollider", "scale=28000,0.7,28000" }),
            ("MainCamera", new[] { "tag=MainCamera", "Camera", "MainCamera", "CameraController", "position=-2970,4200,-2970", "rotation=45,45,0" }),
            ("UICamera", new[] { "Camera", "UICamera" }),
            ("CameraPath", new[] { "CameraPathController" }),
            ("BuildingManager", new[] { "BuildingManager" }),
            ("MainCanvas", new[] { "Canvas", "UIMain" }),
            ("MainCanvas/ResourceBar", new[] { "UIMainUpdateDatas" }),
            ("MainCanvas/TaskShortcut", new[] { "TaskShortcut" }),
            ("BuildingTipCanvas", new[] { "Canvas", "BuildingTipUIController", "tag=Main_GameObjectHandle", "hide=OneButtonHelp,TwoButtonBind,OneButtonInfo,OneButtonDel,"
                + "OneButtonPub,OneButtonKingDef,TwoButtonNormalLU,TwoButtonNormalZM,ThreeButtonNormal,TwoButtonNormal,ThreeButtonLevelUP,"
                + "FourButtonLevelUP,TrapTotemPanelTwoButton,TrapTotemPanelThreeButton,TwoButtonNormalBase,ThreeButtonNormalBase,"
                + "FourButtonLevelUPBase,NamePanel,OneButtonKingDefBarracks,BarracksCanvas" }),
            ("CreateBuildingConfirmCanvas", new[] { "Canvas", "CreateBuildingConfirm" }),
            ("GameObjectHandle", new[] { "Canvas" }),
            ("BuildingTipCanvas/OneButtonKingDef", new[] { "HandleButtonControl" }),
            ("BuildingTipCanvas/OneButtonHelp", new[] { "HandleButtonControl", "fields=HandleButtonControl:ConnectButton" }),
            ("BuildingTipCanvas/TwoButtonNormal", new[] { "HandleButtonControl", "fields=HandleButtonControl:InfoButton,EnterButton,EnterButtonImage,EnterButtonText" }),
            ("BuildingTipCanvas/OneButtonInfo", new[] { "HandleButtonControl", "fields=HandleButtonControl:InfoButton" }),
            ("BuildingTipCanvas/OneButtonPub/InfoButton/EnterButtonImage", new[] { "AtlasImage" }),
            ("BuildingTipCanvas/OneButtonPub/InfoButton/EnterButtonText", new[] { "Text" }),
            ("BuildingTipCanvas/OneButtonPub", new[] { "HandleButtonControl", "HandleButtonControl.EnterButtonImage=@BuildingTipCanvas/OneButtonPub/InfoButton/EnterButtonImage",
                "HandleButtonControl.EnterButtonText=@BuildingTipCanvas/OneButtonPub/InfoButton/EnterButtonText", "fields=HandleButtonControl:InfoButton,EnterButtonImage,EnterButtonText", "plain" }),
            ("GMCanvas", new[] { "Canvas", "CmdToggle", "hide=MButton,MInputField", "listen=MToggle.onValueChanged>CmdToggle.OnToggleClick", "listen=MButton.onClick>CmdToggle.OnSendClick" }),
            ("Flag", new[] { "tag=Main_WangGuoFangShou", "FlagController", "FlagController.GameObjectHandle=@BuildingTipCanvas", "position=4200,0,4200" }),
            ("HeartTree", new[] { "HeartTreeController", "HeartTreeController.GameObjectHandle=@BuildingTipCanvas", "position=-4200,0,4200" }),
            ("Businessman", new[] { "BusinessmanController", "BusinessmanController.GameObjectHandle=@BuildingTipCanvas", "BusinessmanController.WalkInterval=3000",
                "BusinessmanController.MoveSpeed=700", "BusinessmanController.RangePoint=-1400,0,0;1400,0,0;1400,0,1400;-1400,0,1400" }),
            ("Scene/model/m_b_longxue_01 (1)", new[] { "ScenePortalController", "ScenePortalController.Type=Commander", "position=-4200,0,-1400" }),
            ("GeneralGetObjsCanvas", new[] { "Canvas", "GeneralGetObjsCanvas", "hide=MGeneralGetObjsPanel,MGeneralGetHeroPanel,MGeneralGetCaptainPanel" }),
            ("GeneralGetObjsCanvas/PosStart", new[] { "GetObjPos" }),
            ("AlertMessage", Alert),
            ("SocialSync", new[] { "SocialSync" }),
            .. Squad ]),
        ("map", [ ("SceneConfig", new[] { "SceneConfig", "SceneConfig.type=Map" }),
            ("MapRoot", new[] { "BigMap" }),
            ("MapRoot/2/Button", new[] { "BigMapBtnHelper", "BigMapBtnHelper.BigMapCloudId=2" }),
            ("MapRoot/3/Button", new[] { "BigMapBtnHelper", "BigMapBtnHelper.BigMapCloudId=3" }),
            ("MapRoot/4/Button", new[] { "BigMapBtnHelper", "BigMapBtnHelper.BigMapCloudId=4" }),
            ("MainCamera", new[] { "tag=MainCamera", "Camera", "MapCameraController", "position=0,60,-60" }),
            ("UICamera", new[] { "Camera", "UICamera" }),
            ("UIMapCanvas", new[] { "Canvas", "UIMap" }),
            ("UIMapCanvas/PveActivityPanel", new[] { "hide=mHelpPanel,mRefreshOKPanel,mBuyNumPanel,mPveHowToPlayPanel", "PveActivityPanel.mResIconImg=Res0/Icon,Res1/Icon,Res2/Icon,Res3/Icon",
                "PveActivityPanel.mResNameText=Res0/Name,Res1/Name,Res2/Name,Res3/Name", "PveActivityPanel.mResNum=Res0/Num,Res1/Num,Res2/Num,Res3/Num" }),
            ("UIMapCanvas/LogPanel", new[] { "LogPanel", "hide=mPvpGroudFaildOrWinPanel,mPvpPointFaildPanel,mPvpPointWinPanel,mRamdomEventPanel" }),
            ("UIMapCanvas/ClanForcesPanel", new[] { "ClanForcesPanel", "hide=mGetRewardPanel,mRankOfPowerPanel,mLobbySuccessPanel" }),
            ("UIMapCanvas/LogPanel/mPvpPointWinPanel", new[] { "PvpPointWin", "PvpPointWin.mFreams=Hero0,Hero1,Hero2,Hero3,Hero4,Hero5,Hero6,Hero7", "PvpPointWin.mIcons=Hero0/Icon,Hero1/Icon,Hero2/Icon,Hero3/Icon,Hero4/Icon,Hero5/Icon,Hero6/Icon,Hero7/Icon",
                "PvpPointWin.mTroopsNum=Hero0/Num,Hero1/Num,Hero2/Num,Hero3/Num,Hero4/Num,Hero5/Num,Hero6/Num,Hero7/Num", "PvpPointWin.MStarsItems=Hero0/Stars,Hero1/Stars,Hero2/Stars,Hero3/Stars,Hero4/Stars,Hero5/Stars,Hero6/Stars,Hero7/Stars" }),
            ("UIMapCanvas/LogPanel/mPvpPointFaildPanel", new[] { "PvpPointFaild", "PvpPointFaild.mFreams=Hero0,Hero1,Hero2,Hero3,Hero4,Hero5,Hero6,Hero7", "PvpPointFaild.mIcons=Hero0/Icon,Hero1/Icon,Hero2/Icon,Hero3/Icon,Hero4/Icon,Hero5/Icon,Hero6/Icon,Hero7/Icon",
                "PvpPointFaild.mTroopsNum=Hero0/Num,Hero1/Num,Hero2/Num,Hero3/Num,Hero4/Num,Hero5/Num,Hero6/Num,Hero7/Num", "PvpPointFaild.mStarsItem=Hero0/Stars,Hero1/Stars,Hero2/Stars,Hero3/Stars,Hero4/Stars,Hero5/Stars,Hero6/Stars,Hero7/Stars", "PvpPointFaild.mResIcon=Res0/Icon,Res1/Icon,Res2/Icon,Res3/Icon", "PvpPointFaild.mResName=Res0/Name,Res1/Name,Res2/Name,Res3/Name", "PvpPointFaild.mNum=Res0/Num,Res1/Num,Res2/Num,Res3/Num" }),
            ("UIMapCanvas/LogPanel/mPvpGroudFaildOrWinPanel", new[] { "PvpGroudFaildOrWin", "PvpGroudFaildOrWin.mFreams=Hero0,Hero1,Hero2,Hero3,Hero4,Hero5,Hero6,Hero7", "PvpGroudFaildOrWin.mIcons=Hero0/Icon,Hero1/Icon,Hero2/Icon,Hero3/Icon,Hero4/Icon,Hero5/Icon,Hero6/Icon,Hero7/Icon",
                "PvpGroudFaildOrWin.mTroopsNum=Hero0/Num,Hero1/Num,Hero2/Num,Hero3/Num,Hero4/Num,Hero5/Num,Hero6/Num,Hero7/Num", "PvpGroudFaildOrWin.MStarsItems=Hero0/Stars,Hero1/Stars,Hero2/Stars,Hero3/Stars,Hero4/Stars,Hero5/Stars,Hero6/Stars,Hero7/Stars" }),
            ("EffectCanvas", new[] { "Canvas", "EffectCanvasController" }),
            .. Squad,
            ("AlertMessage", Alert) ]),
        ("fight", [ ("SceneConfig", new[] { "SceneConfig", "SceneConfig.type=Fight", "SceneConfig.CameraMaxY=6300", "SceneConfig.CameraMinY=2100", "SceneConfig.CameraDefaultPos=-2970,4200,-2970",
                "SceneConfig.LeftDistanceFromMapCenter=19800", "SceneConfig.RightDistanceFromMapCenter=19800", "SceneConfig.UpDistanceFromMapCenter=19800",
                "SceneConfig.DownDistanceFromMapCenter=19800" }),
            ("SceneConfig/SceneGridPlane", new[] { "GridPlane", "scale=2800,1,2800" }),
            ("Land", new[] { "plain", "Land", "BoxCollider", "scale=28000,0.7,28000" }),
            ("MainCamera", new[] { "tag=MainCamera", "Camera", "MainCamera", "CameraController", "CameraShake", "position=-2970,4200,-2970", "rotation=45,45,0" }),
            ("UICamera", new[] { "Camera", "UICamera" }),
            ("FightManager", new[] { "FightSceneController", "FightManager", "ArmyFactory", "FightSkillPowerManager",
                "CommanderSkillManager", "FightPitfallManager", "ResourcePreCacheManager", "ActivityKingDefenseFightScriptManager" }),
            ("BuildingManager", new[] { "BuildingManager" }),
            ("BuildingTipCanvas", new[] { "Canvas", "BuildingTipUIController" }),
            ("UIFight", new[] { "Canvas", "UIFight", "UIFight.SkillButtons=SkillButton0,SkillButton1,SkillButton2,SkillButton3", "hide=SkillButton0,SkillButton1,SkillButton2,SkillButton3,FightSkillDetailTip,SuccessCanves,FailedCanves" }),
            ("UIFight/RankLookPlayerInfo", new[] { "RankLookPlayerInfo" }),
            ("UIFight/ActivityKingDefenseUI", new[] { "active=false", "hide=mSettlemenPanel,mSettlemenFaildPanel,mMagicAdditionPanel,SquadCanvas,DefenseRewardPanel",
                "KingDefenseCanvas", "under=mSettlemenFaildPanel:FaildOkBtn" }),
            ("UIFight/ActivityKingDefenseUI/mMagicAdditionPanel", new[] { "MagicAdditionPanel", "MagicAdditionPanel.mAddNum=Add0,Add1,Add2,Add3,Add4,Add5" }),
            ("UIFight/ActivityKingDefenseUI/DefenseRewardPanel/Scrollbar", new[] { "Scrollbar" }),
            ("UIFight/ActivityKingDefenseUI/DefenseRewardPanel", new[] { "ScrollRect", "ScrollRect.m_VerticalScrollbar=@UIFight/ActivityKingDefenseUI/DefenseRewardPanel/Scrollbar" }),
            ("VideoReplay", new[] { "Canvas", "VideoReplay" }),
            ("VideoReplay/BackButton", new[] { "Button", "listen=Button.onClick>VideoReplay.OnBack" }),
            ("UIFight/ScoutBack", new[] { "Button", "active=false", "listen=Button.onClick>UIFight.Restart" }),
            ("UIFight/ScoutAttack", new[] { "Button", "active=false", "listen=Button.onClick>UIFight.ScoutAttack" }),
            ("GameObjectHandle", new string[0]),
            ("AlertMessage", Alert),
            .. SquadCanvas("UIFight/ActivityKingDefenseUI/SquadCanvas") ]),
        ("family_map", [ ("SceneConfig", new[] { "SceneConfig", "SceneConfig.type=FamilyMap" }),
            ("MainCamera", new[] { "tag=MainCamera", "Camera", "MainCamera", "FamilyPVEMapCameraController", "position=0,60,-60" }),
            ("MapRoot", new[] { "BigMap", "BigMap.mMapType=FamilMap" }),
            ("UICamera", new[] { "Camera", "UICamera" }),
            ("FamilyMapRoot", new[] { "Canvas", "UIFamilyMapRoot" }),
            ("FamilyPveCanvas", new[] { "Canvas", "FamilyPveCanvas" }),
            ("FamilyPVPCanvas", new[] { "Canvas", "FamilyPVPCanvas" }),
            .. Squad,
            ("UIFamilyPveCanvas", new[] { "Canvas", "active=false" }), ("UIFamilyDomainCanvas", new[] { "Canvas", "active=false" }),
            ("UIFamilyPVPEntryCanvas", new[] { "Canvas", "active=false" }), ("UIFamilyPVPCanvas", new[] { "Canvas", "active=false" }),
            ("FamilyMapRoot", new[] { "UIFamilyMapRoot.uiPanels=@UIFamilyPveCanvas,@UIFamilyDomainCanvas,@UIFamilyPVPEntryCanvas,@UIFamilyPVPCanvas" }),
            ("UIFamilyDomainCanvas", new[] { "UIFamilyDomainCanvas.Player=DefenseSetPanel/Player0,DefenseSetPanel/Player1,DefenseSetPanel/Player2",
                "hide=OneButtonPanel,TwoButtonPanel,DefenseSetPanel,PlayerSelectPanel" }),
            ("UIFamilyPVPEntryCanvas", new[] { "hide=BattleReportPanel,RewardPanel", "under=BattleReportPanel:BattleReportCloseBtn,MyFamilyName,MyLevelText,MyCupNum,MyFlag,"
                + "EnemyFamilyName,EnemyLevelText,EnemyCupNum,EnemyFlag,TimeText,MyTotalAttackNum,EnemyTotalAttackNum,MyWinNum,EnemyWinNum,MyOccupyNum,EnemyOccupyNum,MyRemainNum,EnemyRemainNum",
                "under=RewardPanel:CloseBtnForRewardPanel,WinRewardItemParent,DrawRewardItemParent,LoseRewardItemParent" }),
            ("GeneralGetObjsCanvas", new[] { "Canvas", "GeneralGetObjsCanvas", "hide=MGeneralGetObjsPanel,MGeneralGetHeroPanel,MGeneralGetCaptainPanel" }),
            ("GeneralGetObjsCanvas/PosStart", new[] { "GetObjPos" }),
            ("AlertMessage", Alert) ]),
    };

    /// <summary>
    /// Holds the class names already reported as missing, so each one is written to stderr once per
    /// process, even across repeated scene loads.
    /// </summary>
    static readonly HashSet<string> reported = new HashSet<string>();
    /// <summary>
    /// Start sets this once, so scenes are registered and init is loaded only once per process.
    /// </summary>
    static bool started;

    public static string RepoRoot()
    {
        // Walks upward from the working directory first and then from the application base
        // directory. It returns the first folder that holds Assembly-CSharp.csproj, so a match
        // found from the working directory wins.
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj"))) return dir.FullName;
        // Neither walk found the project file, and the exception reaches Start's caller.
        throw new DirectoryNotFoundException("repository root (Assembly-CSharp.csproj) not found");
    }

    // Sets the data folder, registers the scenes, loads "init" and runs its first frame.
    public static void Start()
    {
        // started is set before any other work, so a second call does nothing, even one made while
        // the first is still running.
        if (started) return;
        started = true;
        // PlayerLoop reads data from src/Resources under the repository root.
        PlayerLoop.DataFolder = Path.Combine(RepoRoot(), "src", "Resources");
        // This one loaded assembly is passed to Prefabs.Build and to every Apply call, and type
        // names are resolved against it.
        var game = Assembly.Load("Assembly-CSharp");
        Prefabs.Build(game);
        // Each closure captures its own scene's entries. The scene's objects are only built when
        // PlayerLoop loads that scene.
        foreach (var (scene, objects) in Scenes)
            PlayerLoop.AddScene(scene, () =>
            {
                // Maps each root name to the object made for it during this build. It is created
                // anew on every load, so reloading a scene makes new roots.
                var made = new Dictionary<string, GameObject>();
                foreach (var (path, parts) in objects)
                {
                    // The path is split at the first slash only.
                    // 'UIFight/ActivityKingDefenseUI/SquadCanvas' gives the root 'UIFight' and the
                    // relative path 'ActivityKingDefenseUI/SquadCanvas', which Transform.Find
                    // resolves segment by segment.
                    var names = path.Split('/', 2);
                    // A root is made only by its first entry, so only that entry's parts decide
                    // between a plain object and a placeholder. A later entry with the same root
                    // name, such as the second FamilyMapRoot in family_map, reuses the object and
                    // adds its parts to it.
                    if (!made.TryGetValue(names[0], out var root))   // "plain": an object the scene holds as it is (no made-up content)
                        made[names[0]] = root = parts.Contains("plain") ? new GameObject(names[0]) : PlayerLoop.Placeholder(names[0]);
                    // The child path must already exist under the root when this entry runs.
                    // Otherwise Find returns null and reading gameObject throws.
                    var go = names.Length > 1 ? root.transform.Find(names[1]).gameObject : root;
                    // Parts apply left to right. A type name must therefore come before the
                    // 'Type.member=', 'fields=' and 'listen=' parts that look that component up. A
                    // member part whose component is not yet present is skipped.
                    foreach (var part in parts) Apply(game, go, part);
                }
            });
        // PlayerLoop.Frame is called directly, not Game.Frame, so this first frame is not padded
        // to FrameMillis.
        SceneManager.LoadSceneAsync("init");
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Interprets one part on one object. A part without '=' is 'plain' or a class name. A part
    /// with '=' is split at the first '=' only and is then either a keyword from the switch or a
    /// 'Type.member=value' assignment.
    /// </summary>
    static void Apply(Assembly game, GameObject go, string part)
    {
        var kv = part.Split('=', 2);
        // 'plain' is tested before the type lookup, so it is never searched for as a class name.
        if (part == "plain") { PlayerLoop.Plain(go); return; }   // on a child: after the parts before it, it holds no made-up content
        if (kv.Length == 1)
        {
            // The lookup order is a full name in the game assembly, then a simple name in the game
            // assembly, then a Component subclass of that simple name in the assembly that defines
            // GameObject. A game class therefore wins over a Unity class with the same name.
            var type = game.GetType(part) ?? game.GetTypes().FirstOrDefault(t => t.Name == part)
                ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == part && typeof(Component).IsAssignableFrom(t));
            // An exact type already on the object is not added again, so repeating a name adds
            // nothing. A base class or subclass of the type on the object does not count as a
            // match.
            if (type != null && go.GetComponents<Component>().All(c => c.GetType() != type)) go.AddComponent(type);
            else if (type == null && reported.Add(part)) Console.Error.WriteLine("missing game class: " + part);
            return;
        }
        // Parses 'x,y,z' with the invariant culture, so '-2970,4200,-2970' becomes (-2970, 4200,
        // -2970) in any locale. With no argument it parses this part's own value. Numbers past the
        // third are ignored, and fewer than three throw.
        Vector3 V(string s = null) { var v = (s ?? kv[1]).Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        switch (kv[0])
        {
            case "tag": go.tag = kv[1]; return;
            // Each name is looked up under this object and may be a relative path. Only that child
            // is deactivated; the object itself stays active.
            case "hide": foreach (var name in kv[1].Split(',')) go.transform.Find(name).gameObject.SetActive(false); return;
            // 'under=p:a,b' moves a and b, both found under this object, to become children of p,
            // keeping their local transform values because worldPositionStays is false. For
            // example, 'under=CommanderDeathLabel:SpeedBtn,siliderTime,txtDeathDesc' puts those
            // three under CommanderDeathLabel.
            case "under": foreach (var name in kv[1].Split(':')[1].Split(',')) go.transform.Find(name).SetParent(go.transform.Find(kv[1].Split(':')[0]), false); return;
            case "position": go.transform.position = V(); return;
            case "rotation": go.transform.eulerAngles = V(); return;
            case "scale": go.transform.localScale = V(); return;
            // bool.Parse accepts 'true' or 'false' in any letter case and throws on anything else.
            // Later parts on a deactivated object still run, because Transform.Find also finds
            // inactive children.
            case "active": go.SetActive(bool.Parse(kv[1])); return;
            case "fields":   // "fields=Type:a,b": the prefab holds only these fields' objects; the component's other fields hold none
            {
                // The component is matched by simple type name, so its type part must appear
                // earlier in the entry. First throws if no component matches.
                var owner = go.GetComponents<Component>().First(x => x.GetType().Name == kv[1].Split(':')[0]);
                // Covers public and non-public instance fields of the component's type, including
                // inherited public and protected ones. Private fields declared on base classes are
                // not returned by GetFields.
                foreach (var field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!kv[1].Split(':')[1].Split(',').Contains(field.Name) && (field.GetValue(owner) as GameObject ?? (field.GetValue(owner) as Component)?.gameObject) is GameObject blank
                        && blank.transform.parent == go.transform)
                    {
                        // Only a direct child of this object is destroyed. A listed field, or a
                        // field pointing elsewhere in the scene, keeps its value. A field holding
                        // a Component loses that component's whole GameObject.
                        UnityEngine.Object.DestroyImmediate(blank);
                        // Cleared so the component no longer refers to the destroyed object.
                        field.SetValue(owner, null);
                    }
                return;
            }
            case "listen":   // "listen=field.event>Type.Method": a call the scene sets on the event of a component's field (a persistent listener)
            {
                // 'MToggle.onValueChanged>CmdToggle.OnToggleClick' gives from = [MToggle,
                // onValueChanged] and to = [CmdToggle, OnToggleClick].
                var (from, to) = (kv[1].Split('>')[0].Split('.'), kv[1].Split('>')[1].Split('.'));
                // Prefers the object's own component with that type name. Otherwise
                // FindObjectOfType<T> searches, with T the first game type of that simple name.
                // Objects made by later entries of this scene do not exist yet, so they cannot be
                // found.
                var target = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == to[0]) ?? (Component)typeof(UnityEngine.Object).GetMethod("FindObjectOfType")
                    .MakeGenericMethod(game.GetTypes().First(t => t.Name == to[0])).Invoke(null, null);
                // Reads a public field of that name, or else a public property; the field wins if
                // both exist. A name that is neither makes GetProperty return null, and GetValue
                // then throws.
                object Member(object o, string n) => o.GetType().GetField(n)?.GetValue(o) ?? o.GetType().GetProperty(n).GetValue(o);
                // The event's owner is the object's own component named from[0], or else the
                // target's member of that name. 'Button.onClick' on VideoReplay/BackButton uses
                // the object's own Button. 'MButton.onClick' on GMCanvas, which has no component
                // named MButton, reads CmdToggle's MButton member.
                var ev = Member(go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == from[0]) ?? Member(target, from[0]), from[1]);
                // AddListener is looked up on the event's runtime type, so both UnityEvent and
                // UnityEvent<T> events are handled.
                var add = ev.GetType().GetMethod("AddListener");
                var type = add.GetParameters()[0].ParameterType;   // UnityAction or UnityAction<T>; the method takes no argument
                // Makes one expression parameter per parameter of the delegate's Invoke: none for
                // UnityAction, one for UnityAction<T>.
                var args = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType));
                // The compiled lambda has the delegate's signature but ignores its arguments. It
                // calls the public method to[1] on the target, which is captured as a constant.
                // Type.GetMethod with only a name finds public methods only.
                add.Invoke(ev, new object[] { Expression.Lambda(type, Expression.Call(Expression.Constant(target), target.GetType().GetMethod(to[1])), args).Compile() });
                return;
            }
        }
        // Any other key is 'Type.member'. 'SceneConfig.CameraMaxY=6300' gives the component
        // SceneConfig and the field CameraMaxY.
        var member = kv[0].Split('.');
        var c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == member[0]);
        // Unlike a missing class name, a missing component is skipped without a message.
        if (c == null) return;
        // Only fields are set, public or not. member[1] must name a field, because a null f makes
        // the next lines throw.
        var f = c.GetType().GetField(member[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // The '@' target is resolved with Find across all roots, so it must have been built by an
        // earlier entry. FlagController.GameObjectHandle=@BuildingTipCanvas works because
        // BuildingTipCanvas comes earlier in that scene.
        if (kv[1][0] == '@' && !f.FieldType.IsArray)   // the scene object of that path (for the blank child made for the field)
        {
            // Only a Component value is destroyed, together with its GameObject; a null field
            // destroys nothing.
            if (f.GetValue(c) is Component blank) UnityEngine.Object.DestroyImmediate(blank.gameObject);
            // Takes the first component, in GetComponents order, that is an instance of the
            // field's type. A field typed as a base class can therefore receive a derived
            // component.
            f.SetValue(c, Find(kv[1][1..]).GetComponents<Component>().First(f.FieldType.IsInstanceOfType));
            return;
        }
        // '-1400,0,0;1400,0,0;1400,0,1400;-1400,0,1400' becomes four points in the order given,
        // each parsed by V.
        if (f.FieldType == typeof(Vector3[])) { f.SetValue(c, kv[1].Split(';').Select(p => V(p)).ToArray()); return; }   // points "x,y,z;x,y,z"
        // Each name is found under this object and may be a path. A name that matches nothing
        // throws.
        if (f.FieldType == typeof(GameObject[])) { f.SetValue(c, kv[1].Split(',').Select(n => go.transform.Find(n).gameObject).ToArray()); return; }   // the named children
        if (f.FieldType.IsArray)   // an array of components: the named children's (of the type named so, if there is one)
        {
            // Each element's type comes from the name's last segment without a leading '@': a game
            // type of that simple name that fits the element type, or else the element type
            // itself. GetComponent<T> then runs on Find's object for '@path', or on the child
            // found under this object. A missing component gives a null element.
            var items = kv[1].Split(',').Select(n => typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes)   // "@path": a scene object of its own
                .MakeGenericMethod(game.GetTypes().FirstOrDefault(t => t.Name == n.Split('/')[^1].TrimStart('@') && f.FieldType.GetElementType().IsAssignableFrom(t)) ?? f.FieldType.GetElementType())
                .Invoke(n[0] == '@' ? Find(n[1..]) : go.transform.Find(n).gameObject, null)).ToArray();
            // items is an object array. Copying it into an array created with the element type
            // gives SetValue a value of the field's exact array type.
            var array = Array.CreateInstance(f.FieldType.GetElementType(), items.Length);
            Array.Copy(items, array, items.Length);
            f.SetValue(c, array);
            return;
        }
        // Other values become an enum by member name, a Vector3 through V, or go through
        // Convert.ChangeType with the invariant culture. For example, '700' becomes a number of
        // whatever type the field has.
        f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1]) : f.FieldType == typeof(Vector3) ? V() : Convert.ChangeType(kv[1], f.FieldType, CultureInfo.InvariantCulture));
    }

    // A frame takes at least this long on the clock, as on the phone, so that the servers' answers come in between frames.
    public static int FrameMillis = 50;

    /// <summary>
    /// Runs n paced frames in a row; n of zero or less runs none.
    /// </summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Frame();
    }

    /// <summary>
    /// Pads each frame to at least FrameMillis of wall time. With the default 50, a 12 ms frame
    /// sleeps 38 ms and a 60 ms frame does not sleep. Elapsed time is truncated to whole
    /// milliseconds.
    /// </summary>
    public static void Frame()
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        PlayerLoop.Frame();
        int rest = FrameMillis - (int)clock.ElapsedMilliseconds;
        if (rest > 0) System.Threading.Thread.Sleep(rest);
    }

    // Runs frames until the condition holds (true) or the frames run out (false).
    public static bool Until(Func<bool> condition, int maxFrames)
    {
        // The condition is checked before each frame and once after the last, so it runs at most
        // maxFrames + 1 times. With maxFrames 0 no frame runs, and the result is the condition's
        // current value.
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            Frame();
        }
        return condition();
    }

    /// <summary>
    /// Find searches only the roots returned here.
    /// </summary>
    public static GameObject[] Roots() => PlayerLoop.Roots();

    // A hierarchy path such as "MailCanvas/btnDelete": a root object's name, then child names; "name[2]" is the third
    // child of that name.
    public static GameObject Find(string path)
    {
        // Roots that share the first name are tried with active ones first. The first root under
        // which the whole path resolves gives the result.
        var parts = path.Split('/');
        foreach (var root in Roots().Where(r => r.name == parts[0]).OrderByDescending(r => r.activeInHierarchy))
        {
            Transform t = root.transform;
            for (int i = 1; t != null && i < parts.Length; i++)
            {
                // A segment ending in [n] picks the child at zero-based index n among children of
                // that name, so 'Hero[2]' is the third Hero. Without brackets the first active
                // child of that name wins, or the first inactive one if none is active.
                var m = System.Text.RegularExpressions.Regex.Match(parts[i], @"^(.*)\[(\d+)\]$");
                var named = t.Cast<Transform>().Where(c => c.name == (m.Success ? m.Groups[1].Value : parts[i]));
                // Skip past the last child of that name yields null, which ends the walk under
                // this root.
                t = m.Success ? named.Skip(int.Parse(m.Groups[2].Value)).FirstOrDefault() : named.OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
            }
            // A null t means a segment matched nothing under this root, so the next root with the
            // same name is tried.
            if (t != null) return t.gameObject;
        }
        // No root resolved the whole path, or no root had the first name.
        return null;
    }
}
