using UnityEngine;
using GCGame.Table;
using Common.Events;
using Common.Base;
using UnityEngine.UI;
using GCGame;
using UnityEngine.EventSystems;
using Common.Chat;
using Proto;
using NetProto;
using Google.ProtocolBuffers.Collections;
using GCGame.Network;
using Google.ProtocolBuffers;
using Common.Tools;
using MapHelp;
using PD.SDK;
using Google.ProtocolBuffers.Descriptors;
using Photon.Chat;
using GCGame.Manager;
using ExitGames.Client.Photon;
using Common.ExtendComponent;
using Common.Utils;
using cn.sharesdk.unity3d;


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
