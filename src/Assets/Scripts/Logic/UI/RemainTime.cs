/*
 * Shows or hides a button that asks the player's family for help speeding up one building, and
 * sends that request. Init hides the button when the family's assist list already has an entry
 * with the player's guid, or when nowHaveAssBuild is not -1. A successful reply updates
 * FamilyManager and runs Init again.
 */
using UnityEngine;
using System;
using Common.Base;
using NetProto;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RemainTime : MonoBehaviour
{
    public GameObject SpeedUpForFamily;
    private Building mOwnerBuilding;

    public void Init(Building building)
    {
        mOwnerBuilding = building;

        bool isShow = true;
		if(FamilyManager.GetInstance().GetFamilyData().ifInFamily)
		{
			var familyAssBuildDatasDic = FamilyManager.GetInstance().GetAssBuildDatasDic();
			var iter = familyAssBuildDatasDic.GetEnumerator();
			while(iter.MoveNext())
			{
				if(iter.Current.Value.guid == PlayerManager.GetInstance().Guid)
				{
                    isShow = false;
                    break;
				}
			}
		}
        // Outside a family, only nowHaveAssBuild decides.
        isShow = isShow && FamilyManager.GetInstance().nowHaveAssBuild == -1;
        SpeedUpForFamily.gameObject.SetActive(isShow);
    }

    void Start()
    {
        EventTriggerManager.SetClickHandler(SpeedUpForFamily, OnSpeedUpBtnClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(SpeedUpForFamily, null);
    }

    private void OnSpeedUpBtnClick(GameObject go, PointerEventData data)  //点击加速按钮
    {
        // Players outside a family get an alert; in a family, a request goes out only when the
        // assist list has no entry with their guid.
        if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
        {
            var familyAssBuildDatasDic = FamilyManager.GetInstance().GetAssBuildDatasDic();
            bool ifHaveSpeedInBuild = false;
            var iter = familyAssBuildDatasDic.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current.Value.guid == PlayerManager.GetInstance().Guid)
                {
                    ifHaveSpeedInBuild = true;
                    break;
                }
            }
            if (ifHaveSpeedInBuild == false)
            {
                Sendcoc_ass_build_request();
            }
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217835), MessageAlertType.CENTRE);
        }
    }

    private void Sendcoc_ass_build_request()
    {
        // The reply handler is added before sending, and the screen stays locked until a reply
        // arrives.
        NetMsgQueue.AddHandler(22364, Oncoc_ass_build_requestRespond);
        msg_c2g_coc_ass_build_request proto = new msg_c2g_coc_ass_build_request();
        proto.guid = PlayerManager.GetInstance().Guid;
        proto.build_id = (uint)this.mOwnerBuilding.GetBuildingData().id;
        NetController.Send(12364, proto, true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void Oncoc_ass_build_requestRespond(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // The handler is removed on the first reply, so each request handles one response.
        NetMsgQueue.RemoveHandler(22364, Oncoc_ass_build_requestRespond);

        msg_g2c_coc_ass_build_request Ts = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_ass_build_request>();
        // Only result 0 updates the family data and re-runs Init to refresh the button; any other
        // result just unlocks the screen.
        if (Ts.result == 0)
        {
            FamilyManager.GetInstance().Oncoc_ass_build_requestRespond(Ts);
            Init(mOwnerBuilding);
        }
    }
}
