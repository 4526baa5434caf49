/*
 * Opens the squad canvas with a show type and callback; in the main scene it first sets the main
 * camera's culling mask to 0 so it renders no layers, and hides the given main UI.
 */
using Common.Base;
using UnityEngine;

public class SquadUIBridge : MonoSceneSingleton<SquadUIBridge> {
    public UISquadCanvas SquadCanvas;

    void Start() { }

    public void ShowSquad(SquadShowType type, Callback callback = null, GameObject mainUI = null) {
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main) {
            Camera.main.cullingMask = 0;
            if (mainUI != null) {
                mainUI.SetActive(false);
            }
            //隐藏一下主界面
        }
        SquadCanvas.SetShowType(type, callback);
        SquadCanvas.OpenPanel(null);
    }

    void Update() { }
}
