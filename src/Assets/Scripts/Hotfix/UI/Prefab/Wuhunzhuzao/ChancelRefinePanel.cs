/*
 * Shows one chancel platform's upgrade state and lets the player open or reroll each of its
 * attribute slots and start a refine. Platform data arrives through InitChancelRefinePanel, and
 * RefleshAll then rebuilds four areas: the platform header, the cost grid, the owned-token strip
 * and the paged attribute list. Each attribute page holds four slots, addressed as page * 4 +
 * slot. Clicks on slots and page arrows update the shared page and slot fields, then redraw the
 * attribute and cost areas; drawing the cost area also sets the button state that the open/reroll
 * click depends on. Open and reroll requests go to the server with the screen locked, and each
 * reply is handed to ChancelManager before the whole panel is redrawn.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChancelRefinePanel : UIPanel
{
    public Button ButtonClose;

    public Image ImagePlatformIcon;
    public Text TextPlatFormName;
    public Text[] TextAtributes;

    /// <summary>
    /// Index of the attribute page being shown. It runs from 0 up to the platform's lv, because the
    /// right arrow hides once it reaches lv, and it resets to 0 on close.
    /// </summary>
    int mCurShowPage = 0;
    /// <summary>
    /// Selected slot on the current page, 0 to 3. Combined with the page as page * 4 + slot it
    /// indexes mPlatformData.property; for example, page 2 slot 1 gives 9.
    /// </summary>
    int mCurShowPageItemIndex = 0;

    public Text TextChancelPlatformLv;
    public AtlasImage[] ImageDetailAttributeBg;
    public Text[] TextDetailAtributes;
    public Text[] TextDetailAtributesRange;
    public AtlasImage[] ImageLocks;

    public Button ButtonLeft;
    public Button ButtonRight;

    public Text TextAfterValue;
    public Text TextXilianRemarks;

    public GameObject NotMaxLvContainer;
    public RectTransform MNeedGrid;
    public ScrollRect MHaveScroll;
    public RectTransform MHaveGrid;
    public Text TextMaxLvPmt;

    public Button ButtonOpen;
    public Button ButtonJingLianHelp;
    public Image ImageJingLianHelpBg;
    public Text TextJingLianHelp;
    public Button ButtonJingLian;
    public Button ButtonXiLian;

    /// <summary>
    /// Child panel used for refining. It receives RefleshAll as its callback so this panel redraws
    /// when refining finishes.
    /// </summary>
    public ChancelXiLianPanel MChancelXiLianPanel;

    ChancelPlatformData mPlatformData;
    /// <summary>
    /// Invoked once when the panel closes, then dropped.
    /// </summary>
    Callback mCLoseCallback;

    /// <summary>
    /// Set by SetButtonsState: true when the selected opened slot has not yet reached its table
    /// maximum. The open/reroll click refuses a reroll while it is false.
    /// </summary>
    bool ifCanQianghua;
    /// <summary>
    /// Diamond total computed when a buyable resource is short. It is kept so the purchase
    /// confirmation callback can compare it with the player's balance.
    /// </summary>
    int needDiamond;
    /// <summary>
    /// Whether the pending action is a reroll (true) or an open (false). It is set on click and
    /// read again by the purchase callback to choose which request to send.
    /// </summary>
    bool nowIsXiLian;

    void Start()
    {

    }

    void OnDestroy()
    {
        // Handlers are registered through EventTriggerManager on the child objects, so they are
        // cleared here when the panel object is destroyed.
        this.RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {

    }

    protected override void OnClosePanel()
    {
        // The callback is nulled after use so a second close does not run it again. Page and slot
        // go back to 0 so the next open starts on the first page.
        if (mCLoseCallback != null)
        {
            mCLoseCallback();
            mCLoseCallback = null;
        }
        mCurShowPage = 0;
        mCurShowPageItemIndex = 0;
    }

    protected override void AddEventHandlers()
    {
        // Every attribute background shares one handler, which tells the slots apart by the last
        // character of the object name.
        EventTriggerManager.SetClickHandler(this.ButtonClose.gameObject, this.ClosePanel);
        for (int i = 0; i < ImageDetailAttributeBg.Length; i++)
        {
            EventTriggerManager.SetClickHandler(this.ImageDetailAttributeBg[i].gameObject, OnImageDetailAttributeBgClick);
        }
        EventTriggerManager.SetClickHandler(this.ButtonLeft.gameObject, OnButtonLeftClick);
        EventTriggerManager.SetClickHandler(this.ButtonRight.gameObject, OnButtonRightClick);
        EventTriggerManager.SetClickHandler(this.ButtonJingLian.gameObject, OnButtonJingLianClick);
        // Open and reroll share one handler, which decides the action from the selected slot's
        // stored value.
        EventTriggerManager.SetClickHandler(this.ButtonXiLian.gameObject, OnButtonOpenOrXlClick);
        EventTriggerManager.SetClickHandler(this.ButtonOpen.gameObject, OnButtonOpenOrXlClick);
        // The help text shows only while the pointer is held on the help button and hides on
        // release.
        EventTriggerManager.SetDownHandler(this.ButtonJingLianHelp.gameObject, OnButtonJingLianHelpDown);
        EventTriggerManager.SetUpHandler(this.ButtonJingLianHelp.gameObject, OnButtonJingLianHelpUp);
    }

    void OnButtonJingLianHelpUp(GameObject go, PointerEventData eventData)
    {
        ImageJingLianHelpBg.gameObject.SetActive(false);
    }

    void OnButtonJingLianHelpDown(GameObject go, PointerEventData eventData)
    {
        ImageJingLianHelpBg.gameObject.SetActive(true);
        // Below the limit, the tip shows the next page's requirement from row id * 100 + page + 1
        // in tenths, so a table value of 250 displays as 25. At or past the limit a fixed text is
        // shown instead.
        if (mCurShowPage < ChancelManager.GetInstance().GetChancelPlatformLimitLv())
        {
            int jingLianNeedDiamond = TableDataManager.GetInstance().jiangyintaiTable.GetInt((int)(mPlatformData.id * 100 + mCurShowPage + 1), "jiangyintai_value");
            TextJingLianHelp.text = string.Format(Lang.GetUIString(219216), (float)jingLianNeedDiamond / 10f);
        }
        else
        {
            TextJingLianHelp.text = Lang.GetUIString(219230);
        }
    }

    /// <summary>
    /// Mirrors AddEventHandlers by passing null for each handler it set.
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(this.ButtonClose.gameObject, null);
        for (int i = 0; i < ImageDetailAttributeBg.Length; i++)
        {
            EventTriggerManager.SetClickHandler(this.ImageDetailAttributeBg[i].gameObject, null);
        }
        EventTriggerManager.SetClickHandler(this.ButtonLeft.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonRight.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonJingLian.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonXiLian.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonOpen.gameObject, null);
        EventTriggerManager.SetDownHandler(this.ButtonJingLianHelp.gameObject, null);
        EventTriggerManager.SetUpHandler(this.ButtonJingLianHelp.gameObject, null);
    }

    /// <summary>
    /// With null data the fields are still stored, but nothing is redrawn.
    /// </summary>
    internal void InitChancelRefinePanel(ChancelPlatformData arg1, Callback arg2)
    {
        this.mPlatformData = arg1;
        this.mCLoseCallback = arg2;
        if (mPlatformData != null)
        {
            RefleshAll();
        }
    }

    /// <summary>
    /// Rebuild order is header, cost grid (which also sets button states), owned tokens, then
    /// attributes. The cost grid reads the page and slot fields directly, so it uses whatever
    /// selection was last stored.
    /// </summary>
    void RefleshAll()
    {
        this.InitLeftPart();
        this.InitCostPart();
        this.InitHavePart();
        this.InitAttributePart(mCurShowPage, mCurShowPageItemIndex);
    }

    /// <summary>
    /// Redraws the attribute area for a page and slot. Both values are stored into the panel's
    /// fields first, so later steps and the cost area see the same selection.
    /// </summary>
    void InitAttributePart(int pCurShowPage = 0, int pCurShowPageItemIndex = 0)
    {
        if (mPlatformData != null)
        {
            this.mCurShowPage = pCurShowPage;
            ButtonLeft.gameObject.SetActive(mCurShowPage > 0);
            // The right arrow shows only while the page is below lv, so the highest reachable page
            // equals the platform's lv.
            ButtonRight.gameObject.SetActive(mCurShowPage < (long)mPlatformData.lv);

            // Refine is offered only on the last unlocked page, and only while lv is below the
            // manager's limit.
            ButtonJingLian.gameObject.SetActive(mCurShowPage == (long)mPlatformData.lv && (long)mPlatformData.lv < ChancelManager.GetInstance().GetChancelPlatformLimitLv());

            this.mCurShowPageItemIndex = pCurShowPageItemIndex;

            // Offset of this page's first slot in the flat property list, at four slots per page.
            int propLen = mCurShowPage * 4;

            TextChancelPlatformLv.text = string.Format(Lang.GetUIString(19232), (pCurShowPage + 1));

            // Table rows are keyed id * 100 + page; for platform 3 on page 2 the row is 302. This
            // reads the current page's required value.
            int jingLianNeedDiamondNow = TableDataManager.GetInstance().jiangyintaiTable.GetInt((int)(mPlatformData.id * 100 + (int)pCurShowPage), "jiangyintai_value");

            int jingLianNeedDiamond = 0;
            // The help text shows the next page's requirement. At the limit there is no next row,
            // so the current one is used.
            if (mCurShowPage < ChancelManager.GetInstance().GetChancelPlatformLimitLv())
            {
                jingLianNeedDiamond = TableDataManager.GetInstance().jiangyintaiTable.GetInt((int)(mPlatformData.id * 100 + mCurShowPage + 1), "jiangyintai_value");
            }
            else
            {
                jingLianNeedDiamond = jingLianNeedDiamondNow;
            }
            TextJingLianHelp.text = string.Format(Lang.GetUIString(219216), (float)jingLianNeedDiamond / 10f);

            // Values are stored in tenths, so a total of 125 shows as 12.5.
            if (mPlatformData.GetTotalAdd() < jingLianNeedDiamondNow)
            {
                TextAfterValue.text = string.Format(Lang.GetUIString(19246), (float)mPlatformData.GetTotalAdd() / 10f);
            }
            else
            {
                TextAfterValue.text = string.Format(Lang.GetUIString(19246), (float)mPlatformData.GetTotalAdd() / 10f);
            }

            // Flat index of the selected slot. The reroll range remark is written only if the
            // platform already has an entry at this index.
            int detailId = (int)mCurShowPage * 4 + (int)mCurShowPageItemIndex;
            if (mPlatformData.property.Count > detailId)
            {
                // The addition, max and min arrays from the page's row are indexed by slot, so
                // each needs an entry for the selected slot.
                int[] propName = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + mCurShowPage), "jiangyintai_addition");
                string attrName = TableDataManager.GetInstance().attributive_Table.GetString(propName[mCurShowPageItemIndex], "name");
                int[] maxValues = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(this.mPlatformData.id * 100 + mCurShowPage), "refresh_max");
                int[] minValues = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(this.mPlatformData.id * 100 + mCurShowPage), "refresh_min");

                // The remark shows the slot's attribute name and its reroll range in display
                // units; table values of min 10 and max 50 show as 1 and 5.
                TextXilianRemarks.text = string.Format(Lang.GetUIString(219217), attrName, (float)minValues[mCurShowPageItemIndex] / 10f, (float)maxValues[mCurShowPageItemIndex] / 10f);
            }


            // One entry per slot on this page. The loop indexes the lock, text and background
            // arrays by the same position, so those arrays must be at least this long.
            int[] properties = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + pCurShowPage), "jiangyintai_addition");

            for (int i = 0; i < properties.Length; i++)
            {
                string attrIconPath = TableDataManager.GetInstance().attributive_Table.GetString(properties[i], "icon");
                ImageLocks[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Property);
                ImageLocks[i].spriteName = attrIconPath;

                string attrDescribe = TableDataManager.GetInstance().attributive_Table.GetString(properties[i], "describe");
                TextDetailAtributesRange[i].text = string.Empty;

                // A slot shows its value only on an unlocked page and only when the stored value
                // is positive. Missing or non-positive values show as a question-mark placeholder.
                if ((long)mCurShowPage <= (long)mPlatformData.lv)
                {
                    if (mPlatformData.property.Count <= propLen + i)
                    {
                        TextDetailAtributes[i].text = string.Format(attrDescribe, "?%");
                    }
                    else
                    {
                        // A stored value of 75 is shown as 7.5%.
                        if (mPlatformData.property[mCurShowPage * 4 + i] > 0)
                            TextDetailAtributes[i].text = string.Format(attrDescribe, mPlatformData.property[mCurShowPage * 4 + i] / 10f + "%");
                        else
                        {
                            TextDetailAtributes[i].text = string.Format(attrDescribe, "?%");
                        }
                    }
                }
                else
                {
                    TextDetailAtributes[i].text = string.Format(attrDescribe, "?%");
                }

                // The selected slot gets a different background sprite from the others.
                if ((int)mCurShowPageItemIndex == i)
                {
                    ImageDetailAttributeBg[i].spriteName = "btn_hero01";
                }
                else
                {
                    ImageDetailAttributeBg[i].spriteName = "btn_hero02";
                }
            }


            // The manager caches the change from the last reroll. It is shown only when it belongs
            // to this platform and the selected slot, with separate texts for a drop, no change
            // and a gain.
            if (ChancelManager.GetInstance().cacheID == (int)mPlatformData.id && ChancelManager.GetInstance().cachePropertyIndex == detailId)
            {
                float showPropertyCache = ChancelManager.GetInstance().cacheRange / 10f;
                string showBuDuan = string.Empty;
                if (showPropertyCache < 0f)
                {
                    showBuDuan = string.Format(Lang.GetUIString(19249), showPropertyCache);
                }
                if (showPropertyCache == 0f)
                {
                    showBuDuan = string.Format(Lang.GetUIString(19248), showPropertyCache);
                }
                if (showPropertyCache > 0f)
                {
                    showBuDuan = string.Format(Lang.GetUIString(19247), showPropertyCache);
                }

                TextDetailAtributesRange[pCurShowPageItemIndex].text = showBuDuan;
            }
            else
            {
                // Any other selection clears the cached change, so moving away from a rerolled
                // slot discards its result display.
                TextDetailAtributesRange[pCurShowPageItemIndex].text = string.Empty;
                ChancelManager.GetInstance().CleanQianghuaCache();
            }
        }
    }

    /// <summary>
    /// Grays the refine button when refining is not allowed. For the selected slot it shows the
    /// open button when the value is not positive, or the reroll button when it is. If the slot has
    /// no entry in the property list, the open/reroll buttons are left as they were.
    /// </summary>
    void SetButtonsState()
    {
        if (mPlatformData != null)
        {
            bool ifCanUp = GetIfCanJingLian();

            Util.SetMaterialNormalOrGray(ButtonJingLian.gameObject, ifCanUp);

            if (mPlatformData.property.Count > mCurShowPage * 4 + mCurShowPageItemIndex)
            {
                if (mPlatformData.property[mCurShowPage * 4 + mCurShowPageItemIndex] > 0)
                {
                    ButtonOpen.gameObject.SetActive(false);
                    ButtonXiLian.gameObject.SetActive(true);

                    int[] matiralNumNeed2 = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + mCurShowPage), "refresh_max");

                    int curPercent = (int)mPlatformData.property[mCurShowPage * 4 + mCurShowPageItemIndex];

                    // A slot whose value equals its refresh_max entry is already at the top of its
                    // range, so rerolling is grayed and blocked.
                    if (matiralNumNeed2[mCurShowPageItemIndex] != curPercent)
                    {
                        ifCanQianghua = true;
                    }
                    else
                    {
                        ifCanQianghua = false;
                    }
                    Util.SetMaterialNormalOrGray(ButtonXiLian.gameObject, ifCanQianghua);
                }
                else
                {
                    ButtonOpen.gameObject.SetActive(true);
                    ButtonXiLian.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Checks the platform's own level, not the page being shown. The total added value must reach
    /// the requirement in row id * 100 + lv + 1 (or the current row at the limit), and the platform
    /// must not be at the limit. For example, platform 3 at lv 1 needs GetTotalAdd() of at least
    /// row 302's value.
    /// </summary>
    bool GetIfCanJingLian()
    {
        bool ifCanUp = true;
        int jingLianNeedDiamond = 0;
        if (mPlatformData.lv < ChancelManager.GetInstance().GetChancelPlatformLimitLv())
        {
            jingLianNeedDiamond = TableDataManager.GetInstance().jiangyintaiTable.GetInt((int)mPlatformData.id * 100 + ((int)mPlatformData.lv + 1), "jiangyintai_value");
        }
        else
        {
            jingLianNeedDiamond = TableDataManager.GetInstance().jiangyintaiTable.GetInt((int)mPlatformData.id * 100 + (int)mPlatformData.lv, "jiangyintai_value");
        }
        if (mPlatformData.GetTotalAdd() < jingLianNeedDiamond)
        {
            ifCanUp = false;
        }

        if (mPlatformData.lv == ChancelManager.GetInstance().GetChancelPlatformLimitLv())
        {
            ifCanUp = false;
        }
        return ifCanUp;
    }

    /// <summary>
    /// Fills the cost grid for the selected slot. An opened slot (positive value) uses the reroll
    /// cost id and an unopened one uses the open cost id; both are looked up in
    /// jiangyintai_costTable. Button states are refreshed at the end even when there is no data.
    /// </summary>
    void InitCostPart()
    {
        if (mPlatformData != null)
        {
            NotMaxLvContainer.gameObject.SetActive(true);
            TextMaxLvPmt.gameObject.SetActive(false);

            int detailId = mCurShowPage * 4 + mCurShowPageItemIndex;

            if (mPlatformData.property.Count > detailId)
            {
                int id = 0;

                if (mPlatformData.property[detailId] > 0)
                {
                    id = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + mCurShowPage), "refresh_costid")[mCurShowPageItemIndex];
                }
                else
                {
                    id = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + mCurShowPage), "open")[mCurShowPageItemIndex];
                }

                TableInfo costTable = TableDataManager.GetInstance().jiangyintai_costTable;

                // The arrays are read in pairs by index, itemid with itemnum and res with resnum,
                // so each pair must have the same length.
                int[] costItemids = costTable.GetIntArray(id, "itemid");
                int[] costNumbers = costTable.GetIntArray(id, "itemnum");
                int[] costResids = costTable.GetIntArray(id, "res");
                int[] costResnums = costTable.GetIntArray(id, "resnum");

                // Old slots are destroyed before new ones are added; Unity removes them at the end
                // of the frame.
                ItemSlot[] childItems1 = this.MNeedGrid.GetComponentsInChildren<ItemSlot>();
                foreach (ItemSlot tmp in childItems1)
                    GameObject.Destroy(tmp.gameObject);

                // The prefab is loaded once and cloned for each cost entry.
                ItemSlot pre = Util.LoadResource<ItemSlot>("Prefab/Control/ItemSlot");
                pre.AddMouseEvent = false;

                // A single -1 entry means no item cost; anything else adds one slot per entry. The
                // same rule applies to resources below.
                if (costItemids.Length == 1 && costItemids[0] == -1)
                {

                }
                else
                {
                    for (int i = 0; i < costItemids.Length; i++)
                    {
                        ItemSlot tmp = GameObject.Instantiate<ItemSlot>(pre);
                        tmp.InitItem(costItemids[i], true, costNumbers[i], this.MNeedGrid);
                        tmp.transform.SetParent(this.MNeedGrid);
                        // Position and scale are reset after reparenting so the grid layout can
                        // place the slot.
                        tmp.transform.localPosition = Vector3.zero;
                        tmp.transform.localScale = Vector3.one;
                        tmp.AddMouseEvent = false;
                    }
                }

                if (costResids.Length == 1 && costResids[0] == -1)
                {

                }
                else
                {
                    for (int i = 0; i < costResids.Length; i++)
                    {
                        ItemSlot tmp = GameObject.Instantiate<ItemSlot>(pre);
                        tmp.InitItem(costResids[i], true, costResnums[i], this.MNeedGrid);
                        tmp.transform.SetParent(this.MNeedGrid);
                        tmp.transform.localPosition = Vector3.zero;
                        tmp.transform.localScale = Vector3.one;
                        tmp.AddMouseEvent = false;
                    }
                }
            }
        }


        this.SetButtonsState();
    }

    void InitLeftPart()
    {
        TextPlatFormName.text = this.mPlatformData.GetPlatFormName();
        // The header image is chosen from the platform's lv.
        this.ImagePlatformIcon.sprite = Util.LoadResource<Sprite>(string.Format("Textures/ChancelBig/{0}", UIHellper.GetSpriteNameChancelPlatformBgDependOnPlatformQuality((int)mPlatformData.lv)));

        var platformAddDic = mPlatformData.GetPlatFormAddDic();

        int index = 0;
        // The two bonus texts are filled only when the dictionary has exactly two entries;
        // otherwise they keep their previous content. Values are in tenths, so 50 shows as 5%.
        if (platformAddDic.Count == 2)
        {
            foreach (KeyValuePair<int, int> tmp in platformAddDic)
            {

                string t = TableDataManager.GetInstance().attributive_Table.GetString(tmp.Key, "describe");
                TextAtributes[index].text = string.Format(t, string.Format("{0}%", tmp.Value / 10f));
                index++;
            }
        }
    }

    void OnImageDetailAttributeBgClick(GameObject go, PointerEventData eventData)
    {
        // Only the last character of the clicked object's name is parsed, so names must end in a
        // single digit from 0 to 3; a name ending in 2 selects slot 2. A non-digit ending makes
        // int.Parse throw.
        mCurShowPageItemIndex = int.Parse(go.name[go.name.Length - 1].ToString());
        this.InitAttributePart(mCurShowPage, mCurShowPageItemIndex);
        this.InitCostPart();
    }

    void OnButtonLeftClick(GameObject go, PointerEventData eventData)
    {
        // The page stays in range because the left arrow is hidden at page 0 and the right one at
        // lv. Slot selection resets to 0 on any page change.
        mCurShowPage--;
        this.InitAttributePart(mCurShowPage, 0);
        this.InitCostPart();
    }

    void OnButtonRightClick(GameObject go, PointerEventData eventData)
    {
        mCurShowPage++;
        this.InitAttributePart(mCurShowPage, 0);
        this.InitCostPart();
    }

    /// <summary>
    /// 点击精炼按钮,打开精炼面板;
    /// </summary>
    void OnButtonJingLianClick(GameObject go, PointerEventData eventData)
    {
        // This is the same rule that grays the button, so a gray button does nothing when clicked.
        if (GetIfCanJingLian())//要体验,所以取消快捷条件，不灰就可以点击
        {
            MChancelXiLianPanel.OpenPanel(null);
            // The refine panel receives the flat slot index and RefleshAll, so this panel redraws
            // when refining reports back.
            MChancelXiLianPanel.InitChancelJingLianPanel(this.mPlatformData, mCurShowPage * 4 + mCurShowPageItemIndex, RefleshAll);
        }
    }

    /// <summary>
    /// Checks costs for the selected slot before sending an open or reroll request. A missing item
    /// shows an alert and stops. A short resource either offers a purchase, if the resource table
    /// marks it buyable, or shows an alert. When everything is available the request is sent
    /// directly.
    /// </summary>
    void OnButtonOpenOrXlClick(GameObject go, PointerEventData eventData)
    {
        if (mPlatformData == null)
            return;

        int detailId = mCurShowPage * 4 + mCurShowPageItemIndex;
        if (mPlatformData.property.Count > detailId)
        {
            int id = 0;

            if (mPlatformData.property[detailId] > 0)
            {
                id = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + mCurShowPage), "refresh_costid")[mCurShowPageItemIndex];
                nowIsXiLian = true;
            }
            else
            {
                id = TableDataManager.GetInstance().jiangyintaiTable.GetIntArray((int)(mPlatformData.id * 100 + mCurShowPage), "open")[mCurShowPageItemIndex];
                nowIsXiLian = false;
            }

            // ifCanQianghua comes from the last SetButtonsState call, so InitCostPart must have
            // run for the current selection.
            if (!ifCanQianghua && nowIsXiLian)//如果不能洗炼，万万不能点进刷新机制
                return;

            TableInfo costTable = TableDataManager.GetInstance().jiangyintai_costTable;

            int[] costItemids = costTable.GetIntArray(id, "itemid");
            int[] costNumbers = costTable.GetIntArray(id, "itemnum");
            int[] costResids = costTable.GetIntArray(id, "res");
            int[] costResnums = costTable.GetIntArray(id, "resnum");


            bool ifMaterialStongEnough = true;

            string materialComName = string.Empty;

            bool ifSourceStrongEnough = true;
            int resourceNotEnough = 0;
            bool resNumCanBuy = false;

            if (costItemids.Length == 1 && costItemids[0] == -1)
            {

            }
            else
            {
                // Stops at the first item the player lacks and keeps its name for the alert.
                for (int i = 0; i < costItemids.Length; i++)
                {
                    if (costNumbers[i] > ItemManager.GetInstance().GetSpecialItemNumber(costItemids[i]))
                    {
                        ifMaterialStongEnough = false;
                        materialComName = ItemManager.GetInstance().GetSpecialItem(costItemids[i]).name;
                        break;
                    }
                }
            }

            if (costResids.Length == 1 && costResids[0] == -1)
            {

            }
            else
            {
                // This loop does not stop early, so when several resources are short the last one
                // found is the one offered for purchase.
                for (int i = 0; i < costResids.Length; i++)
                {
                    if (costResnums[i] > PlayerManager.GetInstance().GetMoney((SourceType)costResids[i]))
                    {
                        ifSourceStrongEnough = false;
                        resourceNotEnough = i;
                        resNumCanBuy = TableDataManager.GetInstance().resource.GetInt(costResids[i], "buy") == 1;
                    }
                }
            }

            if (!ifMaterialStongEnough)
            {
                if (nowIsXiLian)
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(219210), materialComName), MessageAlertType.CENTRE);
                }
                else
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(219212), materialComName), MessageAlertType.CENTRE);
                }
            }
            else
            {
                if (!ifSourceStrongEnough)
                {
                    if (resNumCanBuy)//钻石
                    {
                        // The needed diamonds are stored for OnBuyNewPlatformClick, which runs
                        // when the player answers the message box.
                        needDiamond = DiamondManeger.GetInstance().GetNeedDiamondMultipleSources(new int[] { costResids[resourceNotEnough] }, new int[] { costResnums[resourceNotEnough] }, 1);
                        MessageBoxManager.GetInstance().ShowMessageBoxWhenSourcesShort(OnBuyNewPlatformClick, new int[] { costResids[resourceNotEnough] }, new int[] { costResnums[resourceNotEnough] });
                    }
                    else
                    {
                        if (nowIsXiLian)
                        {
                            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(219211), materialComName), MessageAlertType.CENTRE);
                        }
                        else
                        {
                            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(219213), materialComName), MessageAlertType.CENTRE);
                        }
                        return;
                    }
                }
                else
                {
                    if (nowIsXiLian)
                    {
                        SendXlOneMsg();
                    }
                    else
                    {
                        SendOpenOneMsg();
                    }
                }
            }
        }
    }

    /// <summary>
    /// arg1 is true when the player confirms. With enough diamonds the pending open or reroll is
    /// sent; otherwise the recharge screen opens. Declining does nothing.
    /// </summary>
    void OnBuyNewPlatformClick(bool arg1)
    {
        if (arg1)
        {
            if (needDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                if (nowIsXiLian)
                {
                    SendXlOneMsg();
                }
                else
                {
                    SendOpenOneMsg();
                }
            }
            else
            {
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
            }
        }
    }

    /// <summary>
    /// Sends a reroll request for the selected slot. The reply handler is registered before
    /// sending, and the screen stays locked until the reply arrives.
    /// </summary>
    void SendXlOneMsg()
    {
        NetProto.msg_c2g_coc_seal_plat_xl mceposp = new NetProto.msg_c2g_coc_seal_plat_xl();
        mceposp.guid = PlayerManager.GetInstance().Guid;
        // The flat index page * 4 + slot tells the server which property to reroll.
        mceposp.prot_idx = (uint)(mCurShowPage * 4 + mCurShowPageItemIndex);
        mceposp.plat_id = mPlatformData.id;
        NetMsgQueue.AddHandler(22375, OnPlatFormXiLianOneResponse);
        NetController.Send<msg_c2g_coc_seal_plat_xl>(12375, mceposp, true);

        LockCanvasManager.GetInstance().LockScreen();
    }

    void OnPlatFormXiLianOneResponse(object sender, System.EventArgs pk)
    {
        // The handler unlocks the screen and removes itself first, so the next request registers a
        // fresh one. The manager then applies the result and the whole panel is redrawn with the
        // same platform and callback.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22375, OnPlatFormXiLianOneResponse);
        NetProto.msg_g2c_coc_seal_plat_xl response = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_seal_plat_xl>();

        ChancelManager.GetInstance().Oncoc_seal_plat_xl(response);

        // The redraw reads mPlatformData again, so it reflects the reply only through changes made
        // to that object.
        this.InitChancelRefinePanel(mPlatformData, mCLoseCallback);
    }

    /// <summary>
    /// Follows the same request pattern as the reroll, with its own message ids, and asks the
    /// server to open the selected slot.
    /// </summary>
    void SendOpenOneMsg()
    {
        NetProto.msg_c2g_coc_seal_plat_open_prop mceposp = new NetProto.msg_c2g_coc_seal_plat_open_prop();
        mceposp.guid = PlayerManager.GetInstance().Guid;
        mceposp.prop_idx = (uint)(mCurShowPage * 4 + mCurShowPageItemIndex);
        mceposp.plat_id = mPlatformData.id;
        NetMsgQueue.AddHandler(22377, OnPlatFormOpenOneResponse);
        NetController.Send<msg_c2g_coc_seal_plat_open_prop>(12377, mceposp, true);

        LockCanvasManager.GetInstance().LockScreen();
    }

    void OnPlatFormOpenOneResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22377, OnPlatFormOpenOneResponse);
        NetProto.msg_g2c_coc_seal_plat_open_prop response = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_seal_plat_open_prop>();

        // Only a zero result is applied. For any other result the screen is still unlocked, but
        // the panel is not redrawn.
        if (response.result == 0)
        {
            ChancelManager.GetInstance().Oncoc_seal_plat_open_prop(response);

            this.InitChancelRefinePanel(mPlatformData, mCLoseCallback);
        }
    }

    /// <summary>
    /// Rebuilds the owned-token strip. Old entries are destroyed, one entry is created per token
    /// from ItemManager, and horizontal scrolling is enabled only when there are more than five
    /// tokens.
    /// </summary>
    void InitHavePart()
    {
        List<ItemData> items = ItemManager.GetInstance().GetAllTokens();

        ChancelRefineHaveItem[] childItems2 = this.MHaveGrid.GetComponentsInChildren<ChancelRefineHaveItem>();
        foreach (ChancelRefineHaveItem tmp in childItems2)
            GameObject.Destroy(tmp.gameObject);

        ChancelRefineHaveItem preHave = Util.LoadResource<ChancelRefineHaveItem>("Prefab/Control/ChancelRefineHaveItem");

        for (int i = 0; i < items.Count; i++)
        {
            // The check passes for a count of zero, so tokens the player has none of are still
            // listed.
            if (items[i].GetItemCount() >= 0)
            {
                ChancelRefineHaveItem item = GameObject.Instantiate<ChancelRefineHaveItem>(preHave);
                item.transform.SetParent(MHaveGrid);
                item.GetComponent<ChancelRefineHaveItem>().Init(items[i]);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
            }
        }

        if (items.Count > 5)
        {
            MHaveScroll.horizontal = true;
        }
        else
        {
            MHaveScroll.horizontal = false;
        }

    }
}
