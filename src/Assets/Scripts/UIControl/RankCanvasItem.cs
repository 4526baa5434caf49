/*
 * Renders one single-player ranking row from a RankCanvasItemVo and forwards taps on mGo to the
 * row's callback, which RankCanvas uses to offer a look at that player. Its transform and
 * gameObject properties hide the Component ones: transform caches base.transform until OnDispose
 * clears it, and gameObject returns the assigned mGo.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RankCanvasItem : MonoBehaviour{
    public Text txtRank;
    public Text txtLevel;
    public Text txtUserName;
    public AtlasImage imgFamilyIcon;
    public Text txtFamilyName;    
    public Text txtMedalNum;

    private Transform mTf;
    public GameObject mGo;
    private RankCanvasItemVo mData;
    public AtlasImage mHeadFream, mHeadIcon;
    public AtlasImage imgFlag;
    public void Init(RankCanvasItemVo vo)
    {
        EventTriggerManager.SetClickHandler(mGo, OnPointerClick);
        mData = vo;
        txtRank.text = vo.Data.pos.ToString();
        txtLevel.text = string.Format("Lv.{0}", vo.Data.level.ToString());
        txtUserName.text = vo.Data.player_name;
        if (vo.Data.family_icon>0)
        {
            imgFamilyIcon.enabled = txtFamilyName.enabled = true;
            imgFamilyIcon.spriteName = string.Format("Familyico_0{0}", vo.Data.family_icon);
            txtFamilyName.text = vo.Data.family_name;            
        }
        else
        {
            imgFamilyIcon.enabled = txtFamilyName.enabled = false;
        }
        
        
        txtMedalNum.text = vo.Data.cups.ToString();
        mHeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        mHeadIcon.spriteName = Common.Base.Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)vo.Data.photo_id, "icon");
        imgFlag.atlas = UIHellper.GetAtlasByAtlasEnum(Common.Tools.AtlasEnum.NationalFlag);

        imgFlag.spriteName = Util.GetPlayerContryIcon(mData.Data.guid);
    }

    /// <summary>
    /// Does nothing before Init has stored data, or when the data has no callback.
    /// </summary>
    public void OnPointerClick(GameObject go, PointerEventData eventData)
    {
        if (mData != null && mData.CallBack != null)
        {
            mData.CallBack(mData);
        }
    }

    public Transform transform
    {
        get
        {
            if (mTf == null)
            {
                mTf = base.transform;
            }
            return mTf;
        }
    }

    public GameObject gameObject
    {
        get
        {
            return mGo;
        }
    }
	public void OnDispose()
	{
        mTf = null;
	}
}
/// <summary>
/// Pairs one server ranking entry with the handler to run when its row is tapped.
/// </summary>
public class RankCanvasItemVo
{
    public Callback<RankCanvasItemVo> CallBack;
    public msg_Ranking Data;
}
