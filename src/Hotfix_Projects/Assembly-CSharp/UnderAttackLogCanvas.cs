/*
 * Keeps the log panel only when there are logs to show, else destroys itself on Awake; the button
 * clears those logs and removes this canvas.
 */
using System;
using Common.Base;
using UnityEngine;
public class UnderAttackLogCanvas : MonoBehaviour
{
    public GameObject LogGameObject;

    private void Awake()
    {
        if (Singleton<PlayerManager>.GetInstance().GetLogForShowInMain().Count > 0)
        {
            LogGameObject.SetActive(true);
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public void OnClickButton()
    {
        Singleton<PlayerManager>.GetInstance().ClearLogForShowInMain();
        UnityEngine.Object.Destroy(gameObject);
    }
}
