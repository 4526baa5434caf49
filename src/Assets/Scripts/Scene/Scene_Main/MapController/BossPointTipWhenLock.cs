/*
 * Holds the text of the locked-point tip that BigMap.OnClickBossPoint fills.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class BossPointTipWhenLock : MonoBehaviour {
    public Text Content;

    public void Init(string str)
    {
        Content.text = str;
    }
}
