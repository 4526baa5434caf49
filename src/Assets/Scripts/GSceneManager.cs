/*
 * Sends every scene change through a level named "loading". LoadScene stores the target name and
 * sets a busy flag. SceneConfig clears that flag when a scene other than the loading one wakes up.
 * Any request made in between is ignored.
 */
using UnityEngine;
using Common.Base;

//加载场景的管理类
public class GSceneManager : Singleton<GSceneManager>
{
    public string loadingSceneName; //加载的目标场景
    private bool bSceneIsChanging;  //当前场景是否在改变
    public void LoadScene(string name)
    {
        // A second request made while a change is still pending is dropped, not queued.
        if (bSceneIsChanging)
            return;
        bSceneIsChanging = true;

        // Saves the background music position under the type of the scene being left, so it can be
        // looked up later by scene type.
        Singleton<AudioManager>.GetInstance().SetAudioTimeProgress(MonoSceneSingleton<SceneConfig>.instance.GetSceneType(), MonoSingleton<AudioPlayer>.GetInstance().GetBackAudioCurrentTime());
        loadingSceneName = name;
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_sence_choose");
        Messenger.Broadcast("NOTIFY_LOAD_SCENE");
        Application.LoadLevel("loading");
    }

    public override void OnUninitSingleton()
    {

    }

    /// <summary>
    /// 获得当前场景的名字
    /// </summary>
    /// <returns>当前场景的名字</returns>
    public string GetLoadedSceneName()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    public void SetSceneIsChanging(bool isChanging)
    {
        // Called with false from SceneConfig.OnSingletonAwake once the destination scene starts,
        // which lets LoadScene run again.
        bSceneIsChanging = isChanging;
    }
}
