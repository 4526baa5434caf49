/*
 * Displays one avatar slot and reports its photo id when clicked. InitPlayerHead stores the id and
 * callback; an id of -1 hides the icon, and any other id takes its sprite name from
 * PlayerManager.PhotosDic in the Herohead atlas. A click passes the stored id to the callback only
 * when the id is non-negative, so empty slots stay inert.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;

public class PlayerHeadIconPrefab : MonoBehaviour
{
    #region 公共
    public AtlasImage PlayerHeadIcon;

    #endregion
    int mPhotoID;

    Callback<int> funcCallback;

    void Start()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnItemClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
    }

    public void InitPlayerHead(int photoID, Callback<int> func = null)
    {
        mPhotoID = photoID;
        funcCallback = func;
        if (photoID != -1)
        {
            PlayerHeadIcon.gameObject.SetActive(true);
            PlayerHeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
            // The id must be a key of PhotosDic for the sprite lookup.
            PlayerHeadIcon.spriteName = PlayerManager.GetInstance().PhotosDic[photoID];
        }
        else
        {
            PlayerHeadIcon.gameObject.SetActive(false);
        }

    }

    void OnItemClick(GameObject go, PointerEventData eventData)
    {
        if (mPhotoID >= 0)
        {
            funcCallback(mPhotoID);
        };

    }
}
