/*
 * A small player-info popup. It destroys itself on any left mouse release unless the EventSystem's
 * selected object is the popup itself. InitPlayerSourceType fills in the name, level and
 * experience needed, and only does so for the BossActivity source.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerInfomationPopup : MonoBehaviour
{

    //玩家姓名
    public Text TextplayerName;
    //玩家等级
    public Text TextplayerLevel;
    //玩家经验
    public Text TextplayerCurExpPerUplevelNeed;
    public Text TextPromt;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonUp(0))
        {
            // A release anywhere else, or with nothing selected, counts as an outside click and
            // removes the popup.
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.gameObject != null && EventSystem.current.currentSelectedGameObject.gameObject == this.gameObject)
            { }
            else
            {
                GameObject.Destroy(this.gameObject);

            }

        }



    }

    internal void InitPlayerSourceType(int p)
    {
        if (p == (int)PlayerSource.BossActivity)
        {
            TextplayerName.text = PlayerManager.GetInstance().Name;
            TextplayerLevel.text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
            TextPromt.text = "策划说先放着";
            // Below level 100 the row is 100001 + level, e.g. level 5 reads row 100006. From level
            // 100 it reads 100000 + level, e.g. row 100100.
            if (PlayerManager.GetInstance().GetPlayerLevel() < 100)
            {
                TextplayerCurExpPerUplevelNeed.text ="/"+TableDataManager.GetInstance().characterTable.GetInt((100001 + PlayerManager.GetInstance().GetPlayerLevel()), "exp").ToString(); ;
            }
            else
            {
                TextplayerCurExpPerUplevelNeed.text = "/" + TableDataManager.GetInstance().characterTable.GetInt((100000 + PlayerManager.GetInstance().GetPlayerLevel()), "exp").ToString(); ;
            }

        }
        


    }

}
