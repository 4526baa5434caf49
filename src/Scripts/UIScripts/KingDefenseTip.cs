/*
 * Positions and fills the king-defense tip next to the player's own map point. Start records the
 * world position of that point's defense icon. Init then waits one frame before formatting the
 * description and placing the panel, so the recorded position is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Common.Utils;
using Common.Base;
using Common.Tools;
using NetProto;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;

public class KingDefenseTip : MonoBehaviour
{
    public Button DefenseButton;
    public Text Describe;

    private Vector3 mSelfPointIconPos = Vector3.zero;

	void Start () 
    {
        EventTriggerManager.SetClickHandler(DefenseButton.gameObject, OpenKingDefensePanel);
        // Cached once; if the defense icon moves later, the tip still uses this position.
        mSelfPointIconPos = MonoSingleton<MapDataManager>.GetInstance().GetSelfPoint().GetComponent<Map_SelfPoint>().IconOfHaveMainBaseDefense.gameObject.transform.position;
	}

    void Update()
    {
        
    }

    void OnDestroy()
    {
    }

    public void Init(int levelID ,int difficultID)
    {
        StartCoroutine(ShowTipDelay(levelID , difficultID));
    }

    /// <summary>
    /// The first yield lets Start run and record the icon position before SetLocalPos uses it.
    /// </summary>
    IEnumerator ShowTipDelay(int levelID , int difficultID)
    {
        yield return null;
   
        if(levelID > 0)
        {
            // The text already in Describe serves as the format string, filled with the difficulty
            // label and level. A levelID of 0 or less leaves it unformatted.
            Describe.text = string.Format(Describe.text, UIHellper.GetKingDefenseDifficult(difficultID), levelID);
        }

        gameObject.transform.localScale = Vector3.one;

        SetLocalPos();

        yield return null;
    }

    private void SetLocalPos()
    {        
        // The icon's viewport position and the panel height are handed to BigMap, which returns
        // the local position of the tip.
        gameObject.transform.localPosition = BigMap.GetTipPanelLocalPos(Camera.main.WorldToViewportPoint(mSelfPointIconPos), gameObject.GetComponent<RectTransform>().rect.height);
    }

    public void OpenKingDefensePanel(GameObject obj, PointerEventData eventData)
    {
        
    }
}
