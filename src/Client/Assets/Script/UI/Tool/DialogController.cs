/*
 * Plays a queue of localized text IDs as character alerts while game time is frozen. StartDialog
 * enqueues the IDs, sets timeScale to 0 and shows the first. Each ALERT_PANEL_CLOSE shows the next
 * one. When the queue is empty, timeScale returns to 1, and in a fight that is not over,
 * FIGHT_DIALOG_END is broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Base;

public class DialogController : MonoSceneSingleton<DialogController>
{
    Queue<int> mIds = new Queue<int>();

	void Start () 
    {
        Messenger.AddListener(PrinceName.ALERT_PANEL_CLOSE, OnCloseDialog);
	}

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener(PrinceName.ALERT_PANEL_CLOSE, OnCloseDialog);
    }

    private void OnCloseDialog()
    {
        if (mIds.Count > 0)
        {
            int id = mIds.Dequeue();
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(id), MessageAlertType.CENTRE);                    
        }
        else
        {
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
            {
                if (!MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() && !MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
                {
                    Messenger.Broadcast(PrinceName.FIGHT_DIALOG_END);
                }
            }

            Time.timeScale = 1f;
        } 
    }

    public void StartDialog(int[] ids)
    {
        {
            foreach (int id in ids)
            {
                mIds.Enqueue(id);
            }

            // An empty ids array with nothing queued leaves time and fight speed untouched.
            if (mIds.Count > 0)
            {
                Messenger.Broadcast(PrinceName.STOP_FIGHT_SPEED_UP);
                Time.timeScale = 0f;
                OnCloseDialog();
            }
        }
    }
}
