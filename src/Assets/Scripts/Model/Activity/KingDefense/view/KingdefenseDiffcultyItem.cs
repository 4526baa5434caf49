/*
 * Holds a difficulty button image; its Start, Update and Info methods are empty, so it adds no
 * behavior.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Tools;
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
