/*
 * Shows one cell with an icon, an optional quality frame, count and level texts, and a tooltip
 * shown while the cell is held down. Each Init overload turns an id or a data object of one kind
 * (item, resource, treasure, hero, trap or statue) into an atlas, a sprite name, a quality, a name
 * and a description. Each overload then calls Init, which stores these for the tooltip and click
 * callback, paints the images and registers the pointer handlers. Start covers cells set up only
 * in the inspector: when ItemId is set and no data exists, Start builds the item itself. Pressing
 * shows the shared ItemSlotTips over the cell, releasing hides it, and clicking passes the type,
 * the data and TempData to ClickCallBack.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
/// <summary>
/// 单元格
/// </summary>
public class ItemSlot : MonoBehaviour
{
    /// <summary>
    /// 单元格类型
    /// </summary>
    public enum SlotType
    {
        /// <summary>
        /// 资源
        /// </summary>
        RESOURSE,
        /// <summary>
        /// 道具
        /// </summary>
        ITEM,
        /// <summary>
        /// 宝物
        /// </summary>
        TREASURE,
        /// <summary>
        /// 英雄
        /// </summary>
        HERO,
        /// <summary>
        /// 陷阱及塑像
        /// </summary>
        TRIGGER    
    }

    /// <summary>
    /// 单元格类型
    /// </summary>
    SlotType mCurType;
    /// <summary>
    /// 图标
    /// </summary>
    public AtlasImage imgIcon;
    /// <summary>
    /// 品质底框
    /// </summary>
    public AtlasImage imgQuality;
    /// <summary>
    /// 数量文本
    /// </summary>
    public Text txtNum;
   
    /// <summary>
    /// Optional level text, driven by the Level setter. When it is null, Level and FondSize skip
    /// it.
    /// </summary>
    public Text txtLevel;
    /// <summary>
    /// 是否显示品质底框
    /// </summary>
    public bool ShowQuality;
    /// <summary>
    /// When false, neither Init nor Start registers pointer handlers, so the cell shows no tooltip
    /// and gives no click callback.
    /// </summary>
    public bool AddMouseEvent = true;
    /// <summary>
    /// Tips
    /// </summary>
    private ItemSlotTips mTips;
    /// <summary>
    /// 回调
    /// </summary>
    public Callback<SlotType, object, object> ClickCallBack;
    /// <summary>
    /// 数据
    /// </summary>
    object mData;
    /// <summary>
    /// 临时数据
    /// </summary>
    public object TempData;
    /// <summary>
    /// 图文混排使用的rect
    /// </summary>
    public RectTransform rect;
    /// <summary>
    /// Optional container for the tooltip. Null means the tooltip is placed under the cell's own
    /// parent.
    /// </summary>
    Transform parentTf;
    /// <summary>
    /// -1 means the cell was not set up by item id. Start builds the item from any other value when
    /// no data has been set.
    /// </summary>
    public int ItemId = -1;
    /// <summary>
    /// tips底部的名称和描述
    /// </summary>
    string mName;

    /// <summary>
    /// Tooltip description shown together with mName.
    /// </summary>
    string mDesc;

    /// <summary>
    /// Last count written through Num. It is only stored when txtNum exists.
    /// </summary>
    int mNum;

    /// <summary>
    /// 初始化道具单元格
    /// </summary>
    /// <param name="id">道具ID</param>
    /// <param name="showQuality">是否显示品质框</param>
    /// <param name="num">是否显示数量</param>
    public void InitItem(int id, bool showQuality = false, int num = 0, Transform tf = null)
    {
        ItemData itemData = new ItemData();
        // The id is recorded before building the data. Once Init has set mData, Start finds data
        // present and does not rebuild the item.
        ItemId = id;
        itemData.InitById(-1, id);
        InitItem(itemData, showQuality, num, tf);
    }

    /// <summary>
    /// 初始化道具单元格
    /// </summary>
    /// <param name="data">道具数据</param>
    /// <param name="showQuality">是否显示品质框</param>
    /// <param name="num">是否显示数量</param>
    public void InitItem(ItemData data, bool showQuality = false, int num = 0, Transform tf = null)
    {
        // With a quality frame the framed icon is used. Otherwise the frameless icon is used, and
        // quality -1 makes Init hide the frame.
        string icon = showQuality ? data.icon : data.iconnobackground;

        Atlas atlas = UIHellper.GetAtlasByAtlasEnum((AtlasEnum.Goods));

        Init(atlas, icon, showQuality ? data.quality : -1, data.name, data.remarks, data, SlotType.ITEM, num, tf);

    }

    /// <summary>
    /// 初始化资源类的单元格
    /// </summary>
    /// <param name="type">资源的类型</param>
    /// <param name="num">数量</param>
    /// <param name="tf"></param>
    /// <param name="hasBg">是否显示底框</param>
    public void InitResourse(SourceType type, int num = 0, Transform tf = null, bool hasBg = false)
    {
        // Looks up the resource table row keyed by the enum value, reading the "icon_bg" column
        // when hasBg is true and "icon" otherwise.
        string icon = Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, !hasBg ? "icon" : "icon_bg");

        string name = Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, "name");
        
        Atlas atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
        // The frame is preset to the NONE-grade sprite. Init repaints it only when hasBg passes
        // quality 0, and disables it otherwise.
        imgQuality.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
        imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.NONE);
        // Resources pass null data and an empty description, so ClickCallBack receives null as its
        // data argument.
        Init(atlas, icon, hasBg ? 0 : -1, name, string.Empty, null, SlotType.RESOURSE, num, tf);
    }

    /// <summary>
    /// 初始化宝物单元格
    /// </summary>
    /// <param name="data">宝物数据</param>
    /// <param name="num">数量</param>
    public void InitTreasure(int dataId, int num, Transform tf = null)
    {
        var data = new TreasureData();
        data.InitById(0, dataId);
        InitTreasure(data, num, tf);
    }

    public void InitTreasure(TreasureData data, int num, Transform tf = null)
    {
        Atlas atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);

        // The description is taken from remarks at the quality value, so remarks needs an entry
        // for each quality used. For example, quality 2 reads remarks[2].
        Init(atlas, data.icon, (int)data.quality, data.name, data.remarks[(int)data.quality], data, SlotType.TREASURE, num, tf);
    }

    /// <summary>
    /// 初始化英雄单元格
    /// </summary>
    /// <param name="data">Hero 数据</param>
    /// <param name="num">数量</param>
    public void InitHero(int dataId, int num, Transform tf = null)
    {
        var data = new ArmyHeroData();
        data.InitById(0, dataId);
        InitHero(data, num, tf);
    }

    public void InitHero(ArmyHeroData data, int num, Transform tf = null)
    {
        Atlas atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);

        // Heroes use their grade as the quality, so the frame shows whenever the grade is 0 or
        // above.
        Init(atlas, data.headIcon_square, data.grade, data.name, data.Desc, data, SlotType.HERO, num, tf);
    }

    /// <summary>
    /// 初始化陷阱或塑像单元格
    /// </summary>
    /// <param name="id">陷阱或塑像ID</param>
    /// <param name="num">数量</param>
    public void InitTrigger(int id, int num, Transform tf = null)
    {
        var data = new TrapAndStatueBase();
        data.InitByDataId(id);
        InitTrigger(data, num, tf);

    }
    public void InitTrigger(TrapAndStatueBase data, int num, Transform tf = null)
    {
        Atlas atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);

        Init(atlas, data.Icon, data.Quality, data.Name, data.Desc, data, SlotType.TRIGGER, num, tf);
    }

    /// <summary>
    /// 外部初始化单元格
    /// </summary>
    /// <param name="iconName">图标Spr的名字</param>
    /// <param name="quality">是否显示品质底框</param>
    /// <param name="name">名称 存到tips里</param>
    /// <param name="desc">描述 存到tips里</param>
    /// <param name="obj">数据保存</param>
    /// <param name="type">单元格类型</param>
    /// <param name="num">数量</param>
    public void Init(Atlas atlas,string iconName, int quality, string name, string desc, System.Object obj, SlotType type, int num = 0, Transform tf = null)
    {
        parentTf = tf;
        // A quality of -1 or below hides the frame. A quality of 0 or above shows it and picks the
        // sprite for that grade.
        ShowQuality = quality > -1;
        mData = obj;
        //tips使用
        mName = name;
        mDesc = desc;

        mCurType = type;

        // Goes through the Num setter, which also updates the count text.
        Num = num;

        if (imgQuality != null)
        {
            imgQuality.enabled = ShowQuality;
            if (ShowQuality)
            {
                imgQuality.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
            }
        }
        imgIcon.atlas = atlas;
        imgIcon.spriteName = iconName;
        // Handlers are also registered here because Start returns early for a cell that has
        // neither an id nor data. A cell initialised after Start therefore still responds.
        if (AddMouseEvent)
        {
            EventTriggerManager.SetDownHandler(gameObject, OnDownHandler);
            EventTriggerManager.SetUpHandler(gameObject, OnUpHandler);
            EventTriggerManager.SetClickHandler(gameObject, OnClickHandler);
        }
    }

    /// <summary>
    /// 道具数量
    /// </summary>
    public int Num
    {
        get
        {
            // Without a count text the getter returns 0, even after a value was assigned.
            if (txtNum != null)
            {
                return mNum;
            }
            return 0;
        }
        set
        {
            if (txtNum != null)
            {
                // A positive value re-activates a hidden count text. Zero or a negative value
                // clears the text but leaves the object active. For example, 5 shows the result of
                // ConvertInt(5), while 0 shows an empty string.
                if (value > 0 && !txtNum.gameObject.activeSelf)
                {
                    txtNum.gameObject.SetActive(true);
                }
                
                txtNum.text = value <= 0 ? string.Empty : UIHellper.ConvertInt(value);
                mNum = value;
            }
        }
    }

    /// <summary>
    /// 道具level
    /// </summary>
    public int Level
    {
        set
        {
            if (txtLevel != null)
            {
                // A positive value shows "Lv.N", so 3 becomes "Lv.3". Zero or a negative value
                // deactivates the level text.
                if (value > 0)
                {
                    if (!txtLevel.gameObject.activeSelf)
                    {
                        txtLevel.gameObject.SetActive(true);
                    }
                    txtLevel.text = string.Format("Lv.{0}", value);
                }
                else
                {
                    txtLevel.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 数量字体大小
    /// </summary>
    public int FondSize
    {
        set
        {
            // The same size is applied to both the count text and the level text.
            if (txtNum != null)
                txtNum.fontSize = value;
            if (txtLevel != null)
                txtLevel.fontSize = value;
        }
    }

    void Start()
    {
        // A cell with neither an id nor data has nothing to show yet, so handler registration is
        // left to a later Init call.
        if (ItemId == -1 && mData == null)
            return;

        if (AddMouseEvent)
        {
            EventTriggerManager.SetDownHandler(gameObject, OnDownHandler);
            EventTriggerManager.SetUpHandler(gameObject, OnUpHandler);
            EventTriggerManager.SetClickHandler(gameObject, OnClickHandler);
        }
        //ItemId == -1表示不是直接通过Id来选择道具, 如果mData == null 并且ItemId != -1 表示通过ID来构造道具
        if (ItemId != -1 && mData == null)
        {
            ItemData itemData = new ItemData();
            itemData.InitById(-1, ItemId);
            // Builds the item using the inspector's ShowQuality setting and no count.
            InitItem(itemData, ShowQuality);
        }
    }

    void OnClickHandler(GameObject go, PointerEventData eventData)
    {
        if (ClickCallBack != null)
            ClickCallBack(mCurType, mData, TempData);
    }

    private void OnDownHandler(GameObject go, PointerEventData eventData)
    {
        // Resource cells get no tooltip.
        if (mCurType == SlotType.RESOURSE)
            return;
        // One tooltip instance is shared by all cells and is reparented under the current
        // container on every press.
        mTips = ItemSlotTips.Instance;
        Vector2 pos;
        // Without parentTf, the cell's local position is already in the tooltip parent's space.
        // With parentTf, the cell's world position is converted into parentTf's local space so the
        // two match.
        if (parentTf == null)
        {
            mTips.rectBg.SetParent(rect.parent);
            pos = rect.localPosition;
        }
        else
        {
            mTips.rectBg.SetParent(parentTf);
            pos = parentTf.InverseTransformPoint(rect.position);
        }
        // Resets the local transform after reparenting so that the new parent's rotation and scale
        // do not distort the tooltip. Show then receives the position and the cell height.
        mTips.rectBg.localRotation = Quaternion.identity;
        mTips.rectBg.localScale = Vector3.one;
        mTips.rectBg.localPosition = Vector3.zero;
        mTips.Show(mName, mDesc, pos, rect.rect.height);
    }

    private void OnUpHandler(GameObject go, PointerEventData eventData)
    {
        // There is nothing to hide if no press has shown a tooltip yet, for example on a resource
        // cell. After the first press mTips stays set, so every later release calls Hide.
        if (mTips == null)
            return;
        mTips.Hide();
    }

    void OnDestroy()
    {
        // Drops the references to the callback and the data held by this cell.
        parentTf = null;
        ClickCallBack = null;
        mData = null;
    }
}
