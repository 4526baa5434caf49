/*
 * Builds a shortage prompt. It clears previously cloned icons from Container, then for each
 * required resource or item compares what the player holds with what is needed and clones
 * goImageSourceIcon for each shortfall, showing the missing amount. The two resource overloads
 * also price each shortfall in diamonds through DiamondManeger and show the total with the diamond
 * icon and prompt. The ShortInfo overload hides those and shows a localized string instead. The
 * handler given to any Init is stored and later called by OnSubmit or OnClick, which then destroy
 * the panel, so each instance gives one answer.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Utils;
using Common.Tools;

public class UIGeneralTipsCanvasWithSources : MonoBehaviour
{
    public Text TextSurePromtWithSourceNumber;
    public Text TextPromtSureUseDiamonds;                     //提示长钻可使用的钻石数量
    public Image ImageButtonDiamondIcon;                      //提示长钻可使用的钻石数量图标
    /// <summary>
    /// 检查资源是否足够的obj模板
    /// </summary>
    public GameObject goImageSourceIcon;
    public Transform Container;
    /// <summary>
    /// 所需钻石
    /// </summary>
    private int needDiamondNumber;

    /// <summary>
    /// Receives the player's answer; null is allowed and only skips the call.
    /// </summary>
    private Callback<bool> mHandlerRes = null;
    public UIGeneralTipsCanvasWithSources()
    {

    }

    /// <summary>
    /// 资源数量不够情况下支付钻石金额 （资源加钻石购买）
    /// </summary>
    /// <param name="handler"></param>
    /// <param name="needSourceTypes"></param>
    /// <param name="needSourceNumbers"></param>
    public void Init(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        // Resetting here stops diamond totals from earlier calls from piling up.
        needDiamondNumber = 0;
        mHandlerRes = handler;
        gameObject.SetActive(true);
        // Container's own Image is kept, and every other active Image beneath it is destroyed,
        // which removes icons cloned by earlier calls.
        Image[] monsters = Container.GetComponentsInChildren<Image>();
        for (int i = 0; i < monsters.Length; i++)
        {
            //销毁当前克隆出来的对象 
            if (monsters[i].gameObject != Container.gameObject)
            {
                Destroy(monsters[i].gameObject);
            }
        }

        // needSourceTypes and needSourceNumbers are paired by index, so the numbers array must be
        // at least as long as the types array.
        for (int i = 0; i < needSourceTypes.Length; i++)
        {
            // Held minus needed: for example, 30 held against 100 needed gives -70, which becomes
            // 70 shown on the icon and priced in diamonds; zero or a positive result means enough
            // and adds nothing.
            int needNumberDic = PlayerManager.GetInstance().GetMoney((SourceType)needSourceTypes[i]) - needSourceNumbers[i];
            if (needNumberDic < 0)
            {
                //需要的总数
                needNumberDic = 0 - needNumberDic;
                GameObject bm = GameObject.Instantiate(goImageSourceIcon) as GameObject;
                // SetParent keeps the world transform by default, which can rescale the clone, so
                // localScale is reset to one right after.
                bm.transform.SetParent(Container);
                bm.transform.localScale = Vector3.one;
                bm.SetActive(true);
                bm.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource((int)needSourceTypes[i]);
                bm.GetComponentInChildren<Text>().text = needNumberDic.ToString();
                needDiamondNumber = needDiamondNumber + DiamondManeger.GetInstance().GetNeedDiamondOneSource(needNumberDic, (SourceType)needSourceTypes[i]);
            }
        }


        ImageButtonDiamondIcon.gameObject.SetActive(true);
        TextPromtSureUseDiamonds.gameObject.SetActive(true);
        TextSurePromtWithSourceNumber.text = needDiamondNumber.ToString();
    }

    /// <summary>
    /// 资源数量不够情况下支付钻石金额 （资源加钻石购买）
    /// </summary>
    /// <param name="handler"></param>
    /// <param name="needSourceTypes"></param>
    /// <param name="needSourceNumbers"></param>
    public void InitResources(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        // Runs the same steps as the first Init, producing the same icons and diamond total.
        needDiamondNumber = 0;
        mHandlerRes = handler;
        gameObject.SetActive(true);
        Image[] monsters = Container.GetComponentsInChildren<Image>();
        for (int i = 0; i < monsters.Length; i++)
        {
            //销毁当前克隆出来的对象 
            if (monsters[i].gameObject != Container.gameObject)
            {
                Destroy(monsters[i].gameObject);
            }
        }

        for (int i = 0; i < needSourceTypes.Length; i++)
        {
            int needNumberDic = PlayerManager.GetInstance().GetMoney((SourceType)needSourceTypes[i]) - needSourceNumbers[i];
            if (needNumberDic < 0)
            {
                //需要的总数
                needNumberDic = 0 - needNumberDic;
                GameObject bm = GameObject.Instantiate(goImageSourceIcon) as GameObject;
                bm.transform.SetParent(Container);
                bm.transform.localScale = Vector3.one;
                bm.SetActive(true);
                bm.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource((int)needSourceTypes[i]);
                bm.GetComponentInChildren<Text>().text = needNumberDic.ToString();
                needDiamondNumber = needDiamondNumber + DiamondManeger.GetInstance().GetNeedDiamondOneSource(needNumberDic, (SourceType)needSourceTypes[i]);
            }
        }

        ImageButtonDiamondIcon.gameObject.SetActive(true);
        TextPromtSureUseDiamonds.gameObject.SetActive(true);
        TextSurePromtWithSourceNumber.text = needDiamondNumber.ToString();
    }

    /// <summary>
    /// Calls the handler, if there is one, with the answer and then destroys the panel, so each
    /// instance answers once.
    /// </summary>
    public void OnSubmit(bool ok)
    {
        if (mHandlerRes != null)
        {
            mHandlerRes(ok);
        }
        Object.Destroy(gameObject);
    }

    /// <summary>
    /// 资源数量不够情况下只能通过钻石购买
    /// </summary>
    /// <param name="handler"></param>
    /// <param name="shorInfos"></param>
    public void Init(Callback<bool> handler, params ShortInfo[] shorInfos)
    {
        gameObject.SetActive(true);
        mHandlerRes = handler;
        Image[] monsters = Container.GetComponentsInChildren<Image>();
        for (int i = 0; i < monsters.Length; i++)
        {
            //销毁当前克隆出来的对象 
            if (monsters[i].gameObject != Container.gameObject)
            {
                Destroy(monsters[i].gameObject);
            }
        }
        // needDiamondNumber is neither reset nor added to here, because nothing in this path is
        // priced in diamonds.
        for (int i = 0; i < shorInfos.Length; i++)
        {
            if (shorInfos[i].shortType == ShortType.resource)
            {
                for (int j = 0; j < shorInfos[i].needTypes.Length; j++)
                {
                    int needNumberDic = PlayerManager.GetInstance().GetMoney((SourceType)shorInfos[i].needTypes[j]) - shorInfos[i].needNumbers[j];
                    if (needNumberDic < 0)
                    {
                        //需要的总数
                        needNumberDic = 0 - needNumberDic;
                        GameObject bm = GameObject.Instantiate(goImageSourceIcon) as GameObject;
                        bm.transform.SetParent(Container);
                        bm.transform.localScale = Vector3.one;
                        bm.SetActive(true);
                        bm.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteNameDependOnSource((int)shorInfos[i].needTypes[j]);
                        bm.GetComponentInChildren<Text>().text = needNumberDic.ToString();
                    }
                }
            }
            else if(shorInfos[i].shortType == ShortType.items)
            {
                for (int j = 0; j < shorInfos[i].needTypes.Length; j++)
                {
                    int needNumberDic = 0;
                    // An item the player does not own counts as zero held, so the whole needed
                    // amount is shown; for example, 5 needed and none owned shows 5.
                    if (ItemManager.GetInstance().GetSpecialItem(shorInfos[i].needTypes[j]) == null)
                    {
                        needNumberDic =  -shorInfos[i].needNumbers[j];
                    }
                    else {
                         needNumberDic = ItemManager.GetInstance().GetSpecialItem(shorInfos[i].needTypes[j]).GetItemCount() - shorInfos[i].needNumbers[j];
                    }
                    if (needNumberDic < 0)
                    {
                        //需要的总数
                        needNumberDic = 0 - needNumberDic;
                        GameObject bm = GameObject.Instantiate(goImageSourceIcon) as GameObject;
                        bm.transform.SetParent(Container);
                        bm.transform.localScale = Vector3.one;
                        bm.SetActive(true);
                        // Item icons come from the itemsTable icon column keyed by item id, unlike
                        // resources, which use UIHellper.
                        bm.GetComponent<AtlasImage>().spriteName = TableDataManager.GetInstance().itemsTable.GetString(shorInfos[i].needTypes[j], "icon");
                        bm.GetComponentInChildren<Text>().text = needNumberDic.ToString();
                    }
                }
            }
           
        }
        // Hides the diamond price parts and reuses the number label for localized UI string 12622
        // instead of a total.
        ImageButtonDiamondIcon.gameObject.SetActive(false);
        TextPromtSureUseDiamonds.gameObject.SetActive(false);
        TextSurePromtWithSourceNumber.text = Lang.GetUIString(12622);

    }

    /// <summary>
    /// Has the same outcome as OnSubmit: a missing handler only destroys the panel.
    /// </summary>
    public void OnClick(bool ok)
    {
        if (mHandlerRes == null)
        {
            Object.Destroy(gameObject);
            return;
        }
        mHandlerRes(ok);
        Object.Destroy(gameObject);
    }

}
