/*
 * Shows one defence level as a toggle with its background, name and difficulty stars, and tells
 * KingdefenceView through the vo's callback when it is selected. Init also decides from the base
 * building level whether the level is open and stores the result in the vo, where OnClickItem
 * reads it later.
 */
using Common.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 烽火狼烟中的守关卡
/// </summary>
public class KingdefenceViewItem : MonoBehaviour
{
    public AtlasImage imgBg;
    public Toggle tog;
    public Text txtName;
    public GameObject imgStar;
    public Transform tfGrid;
    private KingdefenceViewItemVo mData;
    private List<GameObject> mCacheList;
    public void Init(KingdefenceViewItemVo vo)
    {
        mData = vo;
        tog.onValueChanged.AddListener(OnChange);
        imgBg.spriteName = mData.BgIcon;
        txtName.text = mData.Name;
        
        // Hard 1 or lower shows the template star alone. Above 1, the template is cloned Hard
        // times into tfGrid; e.g. Hard 3 adds three stars, which OnDispose destroys later.
        if (mData.Hard == 1)
        {
            imgStar.SetActive(true);
        }
        else if(mData.Hard > 1)
        {
            mCacheList = new List<GameObject>();
            for (int i = 0; i < mData.Hard; i++ )
            {
                GameObject obj = GameObject.Instantiate<GameObject>(imgStar);
                obj.SetActive(true);
                obj.transform.SetParent(tfGrid);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                mCacheList.Add(obj);
            }
        }
        else
        {
            imgStar.SetActive(true);
        }

        mData.IsOpen = PlayerData.GetInstance().GetBaseBuildingLevel() >= mData.OpenLevel;
        if(mData.IsOpen)
        {
            imgBg.material = null; 
        }
        else
        {
           imgBg.material = Util.LoadResource<Material>("Materials/ImageGray"); 
        }
    }

    private void OnChange(bool isOn)
    {
        // Only a toggle turning on reports, so the toggle that the group turns off stays silent.
        if (isOn && mData.CallBck != null)
        {
            mData.CallBck(mData);
        }
    }

    public void OnDispose()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                GameObject.Destroy(mCacheList[i]);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
        mData = null;
    }
}
