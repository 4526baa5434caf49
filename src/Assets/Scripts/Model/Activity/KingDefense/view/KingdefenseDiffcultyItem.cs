using UnityEngine;
using GCGame.Table;
using Common.Events;
using Common.Base;
using UnityEngine.UI;
using GCGame;
using UnityEngine.EventSystems;
using Common.Chat;
using NetProto;
using GCGame.Network;
using Common.Tools;
using GCGame.Manager;
using Common.ExtendComponent;
using Common.Utils;


public class KingdefenseDiffcultyItem :  MonoBehaviour
{
    public Image mDefenseBtn;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Info()
    {
    }

}
