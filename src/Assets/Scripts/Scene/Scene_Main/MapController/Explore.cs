/*
 * Confirm box for exploring a cloud. Init stores the cloud id and shows its cost from the explore
 * table. OK sends the open-cloud request 10601 for that cloud and then runs the close path.
 * Closing broadcasts SHOW_BIG_MAP_EXPLORE_PANEL with false and the cloud id, then destroys the
 * box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 探索云块的确认框：花费金币打开云块
/// </summary>
public class Explore : MonoBehaviour
{
    public Text TextCost;
    public GameObject BtnOk;
    public GameObject BtnClose;

    private int mCloudID;

    void Start()
    {
        EventTriggerManager.SetClickHandler(BtnOk, OnOkClick);
        EventTriggerManager.SetClickHandler(BtnClose, OnCloseClick);
    }

    public void Init(int cloudID)
    {
        mCloudID = cloudID;
        TextCost.text = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudID, "costresourceamount").ToString();
    }

    void OnOkClick(GameObject go, PointerEventData eventData)
    {
        NetProto.msg_c2g_map_open_cloud msg = new NetProto.msg_c2g_map_open_cloud();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.cloud_id = mCloudID;
        NetController.Send(10601, msg, true);
        // Reusing the close handler means both buttons end with the same broadcast and Destroy.
        OnCloseClick(go, eventData);
    }

    void OnCloseClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<bool, int>("SHOW_BIG_MAP_EXPLORE_PANEL", false, mCloudID);
        Destroy(gameObject);
    }
}
