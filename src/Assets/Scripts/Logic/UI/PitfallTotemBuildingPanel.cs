/*
 * Drives one card for a trap or totem building, with a front face (icon, quality, name, place
 * button) and a back face (name, quality, description). Init must set the building before Start,
 * because Start calls InitFront, which reads it. InitFront decides whether placing is allowed from
 * the placed counts, the slot limits in the heroslots column of the building from
 * GetTieJiangPuBuildingID, and the building's IsSet flag. OnPlace checks the limits again, then
 * either hands the building to the map editor's level selector or creates it through
 * BuildingPanel.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using Common.Tools;
using UnityEngine.UI;

public class PitfallTotemBuildingPanel : MonoBehaviour
{
    public AtlasImage ImageTriggerGradeBg;

    public Button PlaceButton;
    public Image BackgroundImage;
    public GameObject FrontGameObject;
    public Text Placed;
    public Button GoBack;
    public AtlasImage BuildingIcon;
    public Text LevelNum;
    public Text BuildingName;
    public GameObject BackGameObject;
    public Text BackBuildingName;
    public Text BackBuildingLevel;
    public Text[] BackAttibuteName;
    public Text[] BackAttibuteValue;
    public Text Backdescribe;
    public Button BackGoFront;

    private MapBuilding mMapBuilding = null;
    private bool mBackInited = false;
    private bool mCanCreate = false;
    /// <summary>
    /// True only after InitFront finds a free slot and an unplaced building; it stays false until
    /// Start has run.
    /// </summary>
    public bool CanCreate { get { return mCanCreate; } }

    void Start()
    {
        this.InitFront();
        GoBack.onClick.AddListener(OnGoBack);
        BackGoFront.onClick.AddListener(OnGoFront);
        PlaceButton.onClick.AddListener(OnPlace);
    }

    void Update()
    {
    }

    public void OnPlace()
    {
        int buildingID = PlayerData.GetInstance().GetTieJiangPuBuildingID();
        // heroslots holds two limits: entry 0 caps Flag buildings (PitfallBuilding) and entry 1
        // caps Snare buildings (TotemBuilding).
        int[] totemAndTrapInt = TableDataManager.GetInstance().buildingsTable.GetIntArray(buildingID, "heroslots");

        // Checked again here because the placed counts can change after the card was built;
        // reaching a limit only shows an alert.
        if (this.mMapBuilding.type == MapBuildingType.Flag &&PlayerData.GetInstance().GetAlreadyPlacedPitfallNum() >= totemAndTrapInt[0])
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211310), MessageAlertType.CENTRE);
            return;
        }
        else if (this.mMapBuilding.type == MapBuildingType.Snare && PlayerData.GetInstance().GetAlreadyPlacedTotemNum() >= totemAndTrapInt[1])
        {           
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211310), MessageAlertType.CENTRE); 
            return;
        }
        // In the map editor nothing is created: the level selector opens for this dataId and the
        // upgrades canvas is hidden.
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            MapEditor.GetInstance().BuildingLevelSelectCanvas.GetComponent<BuildingLevelSelectUI>().SetCurSelectBuildingID(this.mMapBuilding.dataId, true);
            MapEditor.GetInstance().BuildingLevelSelectCanvas.transform.FindChild("Panel").gameObject.SetActive(true);
            MapEditor.GetInstance().BuildingUpgradesCanvas.SetActive(false);
            return;
        }

        // OnlyId stays -1 for any type other than Flag or Snare.
        int OnlyId = -1;
        if (this.mMapBuilding.type == MapBuildingType.Flag)
        {
            PitfallBuilding pitfallBuilding = (PitfallBuilding)this.mMapBuilding;
            OnlyId = pitfallBuilding.OnlyId;
        }
        else if (this.mMapBuilding.type == MapBuildingType.Snare)
        {
            TotemBuilding totemBuilding = (TotemBuilding)this.mMapBuilding;
            OnlyId = totemBuilding.OnlyId;
        }
        
        BuildingPanel.CreateBuildingFromUI(mMapBuilding.dataId, OnlyId, true);
    }

    public void OnGoFront()
    {       
        this.FrontGameObject.SetActive(true);
        this.BackGameObject.SetActive(false);
    }

    public void OnGoBack()
    {
        // The back face is refilled on every flip, not just once.
        this.InitBack();
        this.FrontGameObject.SetActive(false);
        this.BackGameObject.SetActive(true);
    }

    private void InitBack()
    {
        BackBuildingName.text = this.mMapBuilding.Name;
        // Anything that is not Flag is cast to TotemBuilding, so only Flag and Snare buildings may
        // be shown here.
        if (this.mMapBuilding.type == MapBuildingType.Flag)
        {
            PitfallBuilding trigger = (PitfallBuilding)this.mMapBuilding;
            Backdescribe.text = trigger.Desc;
            BackBuildingLevel.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)trigger.Quality);
        }
        else
        {
            TotemBuilding totem = (TotemBuilding)this.mMapBuilding;
            Backdescribe.text = totem.Desc;
            BackBuildingLevel.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)totem.Quality);
        }
    }

    public void Init(MapBuilding building)
    {
        this.mMapBuilding = building;
    }

    private void ChangeGray()
    {
        // Greys the icon by swapping in the ImageGray material; if the material fails to load, the
        // icon stays as it is.
        Material mat = Util.LoadResource<Material>("Materials/ImageGray");
        if (null != mat)
        {
            BuildingIcon.material = mat;
        }
    }

    private void InitFront()
    {
        //第几级建筑
        int buildingID = PlayerData.GetInstance().GetTieJiangPuBuildingID();
        // With no such building (id 0), both limits stay 0, so the limit check matching the type
        // disables placing.
        int[] totemAndTrapInt = new int[2];
        if (buildingID != 0)
        {
            totemAndTrapInt = TableDataManager.GetInstance().buildingsTable.GetIntArray(buildingID, "heroslots");
        }

        // Slot limits are checked before the placed flag, so the full-slots text wins over the
        // already-placed text. Setting the Button's enabled to false stops clicks while the button
        // stays visible.
        if (this.mMapBuilding.type == MapBuildingType.Flag && PlayerData.GetInstance().GetAlreadyPlacedPitfallNum() >= totemAndTrapInt[0])
        {
            Placed.text = Lang.GetUIString(211310);
            PlaceButton.enabled = false;
            ChangeGray();
        }
        else if (this.mMapBuilding.type == MapBuildingType.Snare && PlayerData.GetInstance().GetAlreadyPlacedTotemNum() >= totemAndTrapInt[1])
        {
            Placed.text = Lang.GetUIString(211310);
            PlaceButton.enabled = false;
            ChangeGray();
        }
        else if (this.mMapBuilding.type == MapBuildingType.Flag)
        {
            PitfallBuilding pitfallBuilding = (PitfallBuilding)this.mMapBuilding;
            if (pitfallBuilding.IsSet)
            {
                Placed.text = Lang.GetUIString(211311);
                PlaceButton.enabled = false;
                ChangeGray();
            }
            else
            {
                // Free and unplaced: the status text is hidden and CanCreate turns true.
                mCanCreate = true;
                Placed.gameObject.SetActive(false);
            }
        }
        else if (this.mMapBuilding.type == MapBuildingType.Snare)
        {
            TotemBuilding totem = (TotemBuilding)this.mMapBuilding;
            if (totem.IsSet)
            {
                Placed.text = Lang.GetUIString(211311);
                PlaceButton.enabled = false;
                ChangeGray();
            }
            else
            {
                Placed.gameObject.SetActive(false);
                mCanCreate = true;
            }
        }

        //获取建筑图片
        if (this.mMapBuilding.type == MapBuildingType.Flag)
        {
            PitfallBuilding pitfallBuilding = (PitfallBuilding)this.mMapBuilding;
            BuildingIcon.spriteName = pitfallBuilding.Icon;
            LevelNum.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)pitfallBuilding.Quality);
            BuildingName.text = pitfallBuilding.Name;
            ImageTriggerGradeBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)pitfallBuilding.Quality);
        }
        else
        {
            TotemBuilding totemBuilding = (TotemBuilding)this.mMapBuilding;
            BuildingIcon.spriteName = totemBuilding.Icon;
            LevelNum.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)totemBuilding.Quality);
            BuildingName.text = totemBuilding.Name;
            ImageTriggerGradeBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)totemBuilding.Quality);
        }
    }
}
