/*
 * On Start, loads the MainLogItem prefab once and, for each log from
 * PlayerManager.GetLogForShowInMain in list order, clones it under LogsParent, resets its local
 * transform and fills it from that log.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
public class MainLogShow : MonoBehaviour
{
    public Transform LogsParent;

    private void Start()
    {
        MainLogItem original = Util.LoadResource<MainLogItem>("Prefab/Control/MainLogItem");
        List<msg_LogInfos> logForShowInMain = Singleton<PlayerManager>.GetInstance().GetLogForShowInMain();
        for (int i = 0; i < logForShowInMain.Count; i++)
        {
            MainLogItem mainLogItem = UnityEngine.Object.Instantiate(original);
            mainLogItem.gameObject.transform.SetParent(LogsParent);
            mainLogItem.gameObject.transform.localScale = Vector3.one;
            mainLogItem.gameObject.transform.localRotation = Quaternion.identity;
            mainLogItem.gameObject.transform.localPosition = Vector3.zero;
            mainLogItem.Init(logForShowInMain[i]);
        }
    }
}
