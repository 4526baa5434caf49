/*
 * Shows or hides indexed main UI objects when NOTIFY_MAIN_UI_CONTROL arrives. Every entry is first
 * set to the opposite of the flag, then the listed entries are set to the flag, so true shows only
 * those listed and false hides only those listed. It subscribes in Awake and unsubscribes in
 * OnDestroy, so it still listens while inactive. In the map editor it shows only the build button
 * at start.
 */
using Common.Base;
using UnityEngine;

/// <summary>
/// 引导时主界面UI状态（显隐）控件
/// </summary>
public class GuideMainUIControl : MonoBehaviour
{
    public GameObject[] ControlUIs;

    void Awake()
    {
        Messenger.AddListener<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", this.OnMainUIControl);
    }

    // Use this for initialization
    void Start ()
    {
	    if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
	    {
			MainUiNames[] _uis = { MainUiNames.BtBuild };
			Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", _uis, true);
		}
	}
    
	void OnMainUIControl(MainUiNames[] uis, bool ifCloseOrOpen)
    {
        for (int i = 0; i < ControlUIs.Length; i++)
        {
            if (ControlUIs[i] != null)
            {
                ControlUIs[i].SetActive(!ifCloseOrOpen);
            }
        }

        for (int i = 0; i < uis.Length; i++)
        {
            // Each enum value is used as an index into ControlUIs, and values past the array end
            // are skipped.
            if ((int)uis[i] < ControlUIs.Length && ControlUIs[(int)uis[i]] != null)
            {
                ControlUIs[(int)uis[i]].SetActive(ifCloseOrOpen);
            }
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", this.OnMainUIControl);
    }
}
