/*
 * Lists the rewards in a gift code response and credits them when goGet is clicked. Show stores
 * the message and callback, binds goGet and turns heroes, items, traps and treasures into display
 * rows through GetData. It then instantiates one SetGiftBagItem per row under tfGrid. OnGet hands
 * each non-empty list to its manager, then Hide destroys the rows, clears state, deactivates the
 * view and runs the callback once. Show has to run before OnGet, since OnGet and Hide use mMsg and
 * mCacheList.
 */
using NetProto;
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using UnityEngine.EventSystems;

public class GiftBagView : MonoBehaviour
{

    #region  公共

    public GameObject goGet;

    public Transform tfGrid;

    #endregion

    /// <summary>
    /// Template component from the loaded prefab; rows are instantiated copies of it.
    /// </summary>
    private SetGiftBagItem mSetGiftBagItem;

    private msg_g2c_use_gift_code mMsg;

    /// <summary>
    /// Rows created by ShowList; Hide destroys them and nulls the list.
    /// </summary>
    private List<SetGiftBagItem> mCacheList;
    private Callback mCallBack;

    public void Show(msg_g2c_use_gift_code msg, Callback back)
    {
        mCallBack = back;
        gameObject.SetActive(true);
        mMsg = msg;

        EventTriggerManager.SetClickHandler(goGet, OnGet);

        // Rows appear in the order heroes, items, traps, treasures.
        List<SetGiftBagItemVo> listData = GetData(mMsg.hero, mMsg.item, mMsg.trap, mMsg.treasure);

        mSetGiftBagItem = Util.LoadResource<GameObject>("Prefab/Control/SetGiftBagItem").GetComponent<SetGiftBagItem>();
        mCacheList = new List<SetGiftBagItem>();

        ShowList(listData);
    }

    private void ShowList(List<SetGiftBagItemVo> list)
    {
        int count = list.Count;

        for (int i = 0; i < count; i++)
        {
            SetGiftBagItem item = GameObject.Instantiate<SetGiftBagItem>(mSetGiftBagItem);
            item.transform.SetParent(tfGrid);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.Init(list[i]);

            mCacheList.Add(item);
        }
    }

    private List<SetGiftBagItemVo> GetData(List<msg_Heros> heroList, List<msg_item> itemList, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        List<SetGiftBagItemVo> listData = new List<SetGiftBagItemVo>();

        if (heroList != null)
        {
            TableInfo heros = TableDataManager.GetInstance().heroesTable;

            for (int i = 0; i < heroList.Count; i++)
            {
                // Hero ids are rounded down to their hundred block plus one; dataid 30512 reads
                // table row 30501.
                int id = ((int)heroList[i].dataid / 100) * 100 + 1;
                SetGiftBagItemVo data = new SetGiftBagItemVo();
                data.Quality = heros.GetInt(id, "grade");
                data.Name = heros.GetString(id, "name");
                data.IconUrl = string.Format("Textures/Herohead/{0}.png", heros.GetString(id, "portrait"));
                listData.Add(data);
            }
        }

        if (itemList != null)
        {
            TableInfo items = TableDataManager.GetInstance().itemsTable;
            for (int i = 0; i < itemList.Count; i++)
            {
                SetGiftBagItemVo data = new SetGiftBagItemVo();
                int id = itemList[i].itemid;
                data.Quality = items.GetInt(id, "quality");
                data.Name = items.GetString(id, "name");
                data.IconUrl = string.Format("Textures/Goods/{0}.png", items.GetString(id, "icon"));
                listData.Add(data);
            }
        }

        if (trap != null)
        {
            TableInfo traps = TableDataManager.GetInstance().triggerTable;
            for (int i = 0; i < trap.Count; i++)
            {
                SetGiftBagItemVo data = new SetGiftBagItemVo();
                int id = (int)trap[i].data_id;

                // The second digit of a trap id is its grade and is replaced with '0' to get the
                // table id; 1305 gives grade 3 and row 1005. Ids need at least two digits.
                char[] id_c = id.ToString().ToCharArray();
                int grade = int.Parse(id_c[1].ToString());

                id_c[1] = '0';
                id = int.Parse(new string(id_c));

                data.IconUrl = string.Format("Res/Textures/Totemandtrap/{0}.png", traps.GetString(id, "listpic"));
                data.Name = traps.GetString(id, "name");
                data.Quality = grade;

                listData.Add(data);

            }
        }

        if (treasure != null)
        {
            TableInfo treasures = TableDataManager.GetInstance().treasureTable;
            for (int i = 0; i < treasure.Count; i++)
            {
                SetGiftBagItemVo data = new SetGiftBagItemVo();
                int id = (int)treasure[i].treasureid;

                // Treasures split their id the same way as traps: the second digit becomes the
                // grade, and the zeroed id is the table row.
                char[] id_c = id.ToString().ToCharArray();
                int grade = int.Parse(id_c[1].ToString());

                id_c[1] = '0';
                id = int.Parse(new string(id_c));

                data.IconUrl = string.Format("Res/Textures/Treasure/{0}.png", treasures.GetString(id, "icon"));
                data.Name = treasures.GetString(id, "name");
                data.Quality = grade;

                listData.Add(data);
            }
        }
        return listData;
    }

    private void OnGet(GameObject go, PointerEventData eventDat)
    {
        if (mMsg.hero != null && mMsg.hero.Count > 0)
        {
            ArmyHeroManager.GetInstance().AddHero(mMsg.hero, FirebaseAnalytics.Param.use_gift_code);
        }
        if (mMsg.item != null && mMsg.item.Count > 0)
        {
            ItemManager.GetInstance().SetItemsFormServer(mMsg.item, true, "礼包");
        }
        if (mMsg.trap != null && mMsg.trap.Count > 0)
        {
            PlayerData.GetInstance().SetData(mMsg.trap, "礼包");
        }
        if (mMsg.treasure != null && mMsg.treasure.Count > 0)
        {
            TreasureManager.GetInstance().SetTreasuresFormServer(mMsg.treasure, "礼包");
        }


        // Hide runs even when every list is empty, so the callback still fires.
        Hide();
    }

    private void Hide()
    {
        // Clearing the message and unbinding goGet stops a second click from crediting the rewards
        // twice.
        mMsg = null;

        EventTriggerManager.SetClickHandler(goGet, null);

        for (int i = 0; i < mCacheList.Count; i++)
        {
            Destroy(mCacheList[i].gameObject);
        }

        mCacheList.Clear();
        mCacheList = null;

        mSetGiftBagItem = null;

        gameObject.SetActive(false);

        // The callback is cleared after use, so it runs once per Show.
        if (mCallBack != null)
        {
            mCallBack.Invoke();
            mCallBack = null;
        }
    }
}
