/*
 * OnEvent starts the fusion effect, then after one scaled second hides Mian_Quality_upgrade and
 * shows Panel. The wait stops if this object is deactivated first.
 */
using UnityEngine;
using System.Collections;

public class UiEffectMofazhen : MonoBehaviour
{
    public GameObject ui_effect_ronghe;
    public GameObject Mian_Quality_upgrade;
    public GameObject Panel;
    /// <summary>
    /// 合成特效落下 
    /// </summary>
    public void OnEvent()
    {
        ui_effect_ronghe.SetActive(true);
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.0f);
        Mian_Quality_upgrade.SetActive(false);
        Panel.SetActive(true);
    }
}
