using System.Collections.Generic;
using Common.Base;

/// <summary>Where each scene's background music had got to when the player left it (nothing in the game reads it back yet).</summary>
public class AudioManager : Singleton<AudioManager>
{
    private readonly Dictionary<SceneType, float> mProgress = new Dictionary<SceneType, float>();

    public void SetAudioTimeProgress(SceneType scene, float time)
    {
        mProgress[scene] = time;
    }
}
