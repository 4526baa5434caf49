// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls. Holds state; draws, plays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Like Unity, material/materials hand this renderer its own copies on first use (sharedMaterial does not).
    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        int ownerId;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        Material[] Own()
        {
            if (ownerId != GetInstanceID()) { ownerId = GetInstanceID(); mats = Array.ConvertAll(mats, m => m != null ? new Material(m) : null); }
            return mats;
        }
        Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material material { get => Own().Length > 0 ? mats[0] : null; set { Own(); sharedMaterial = value; } }
        public Material[] materials { get => (Material[])Own().Clone(); set { ownerId = GetInstanceID(); mats = (Material[])value.Clone(); } }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // time runs with Time.time while playing (looping over the clip's length), else holds what was set.
    public class AudioSource : Behaviour
    {
        float startTime, offset;
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public AudioClip lastOneShot { get; private set; } // the last clip played once, for the host and tests
        float Elapsed => offset + Time.time - startTime;
        bool Timed => clip != null && clip.length > 0;
        public bool isPlaying => playing && (loop || !Timed || Elapsed < clip.length);
        public float time
        {
            get => !playing || !Timed ? offset : loop ? Elapsed % clip.length : Mathf.Min(Elapsed, clip.length);
            set { offset = value; startTime = Time.time; }
        }
        public void Play() { startTime = Time.time; playing = true; }
        public void Stop() { playing = false; offset = 0; }
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed { get; set; } = 1f;
        public string playingState { get; private set; } // the state last played, for the host and tests
        public Dictionary<string, (float time, string function)> events;   // the clips' animation events (prefab content): state -> event
        public void Play(string stateName) => Play(stateName, 0, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            playingState = stateName;
            if (events != null && events.TryGetValue(stateName, out var e))   // like Unity: the event's function on the scripts of the animator's object
                foreach (var mb in gameObject.GetComponents<MonoBehaviour>())
                    if (mb.Has(e.function)) PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = mb, method = e.function, due = Time.time + e.time, repeat = -1 });
        }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
