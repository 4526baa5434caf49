/*
 * Overlay in the scene loaded from the ranking that shows the viewed player's level, name and
 * money[7]. It stays hidden unless MapDataManager's entry mode is DETECT_FROM_RANK. Closing it
 * unhooks the button, hides the overlay and loads the main scene.
 */
using UnityEngine;

using Common.Base;
using NetProto;
using Common.Tools;
using UnityEngine.UI;

public class RankLookPlayerInfo : MonoBehaviour{
    public GameObject goClose;
    public Text txtLevel;
    public Text txtName;
    public Text txtNum;

    void Start()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK)
        {
            this.gameObject.SetActive(true);
            EventTriggerManager.SetClickHandler(goClose, OnClose);
            msg_PlayerInfo info = MonoSingleton<MapDataManager>.GetInstance().GetRankingCheckPlayerBaseInfo();
            txtLevel.text = info.level.ToString();
            txtName.text = info.name;
            txtNum.text = info.money[7].ToString();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnClose(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        this.gameObject.SetActive(false);
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }
}
