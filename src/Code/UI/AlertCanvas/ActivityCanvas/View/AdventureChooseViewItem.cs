/*
 * Shows one stage button in the chooser. Init picks the icon from the hardness number and a
 * difficulty label from the text table. It greys out and locks the stage when the player level is
 * below LimitLevel. A click passes the item data to its callback only while the lock image is
 * hidden.
 */
using Common.Tools;
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdventureChooseViewItem : MonoBehaviour, IPointerClickHandler
{
    public AtlasImage imgIcon;
    public Text txtLv;
    public Image imgLock;
    private AdventureChooseViewItemVo mData;

    public void Init(AdventureChooseViewItemVo vo)
    {
        mData = vo;
        // The format adds a literal 0 in front: hardness 3 gives "image_hd_tshlb_03.png", and
        // hardness 12 gives "image_hd_tshlb_012.png".
        this.imgIcon.spriteName = string.Format("image_hd_tshlb_0{0}.png",mData.Hardness);
        this.txtLv.text = GetHardness(mData.Hardness);
        // A player level equal to LimitLevel counts as unlocked and uses the normal material.
        if (mData.LimitLevel <= PlayerManager.GetInstance().GetPlayerLevel())
        {
            imgLock.enabled = false;
            imgIcon.material = null;
        }
        else
        {
            imgLock.enabled = true;
            imgIcon.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
    }

    /// <summary>
    /// Maps hardness 1 to 5 onto five text rows. Any other value, including 0 or a negative number,
    /// falls back to the hardness 1 label.
    /// </summary>
    private string GetHardness(int lv)
    {
        if (lv == 1)
        {
            return TableDataManager.GetInstance().jiemianwenziTable.GetString(15351, "tips");
        }
        else if (lv == 2)
        {
            return TableDataManager.GetInstance().jiemianwenziTable.GetString(15352, "tips");
        }
        else if (lv == 3)
        {
            return TableDataManager.GetInstance().jiemianwenziTable.GetString(15353, "tips");
        }
        else if (lv == 4)
        {
            return TableDataManager.GetInstance().jiemianwenziTable.GetString(15354, "tips");
        }
        else if (lv == 5)
        {
            return TableDataManager.GetInstance().jiemianwenziTable.GetString(15355, "tips");
        }
        return TableDataManager.GetInstance().jiemianwenziTable.GetString(15351, "tips");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The lock image's enabled flag, set in Init, decides whether a click goes through.
        if (!imgLock.enabled && mData !=null && mData.CallBack!= null)
        {
            mData.CallBack(mData);
        }
    }

    public void OnDispose()
    {
        mData = null;
    }
}

public class AdventureChooseViewItemVo
{
    public int ID;//id
    public int Chaptertype;
    public int Hardness;
    public int LimitLevel;
    public int ChapterId;
    public Callback<AdventureChooseViewItemVo> CallBack;
}
