// Stand-in for Unity's UI, scene, audio mixer, event and playables modules (UnityEngine.UI,
// .SceneManagement, .Audio, .Events, .Playables), which cannot be had here: the members the game calls.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => EngineHost.scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = EngineHost.activeScene };
        public static void LoadScene(int sceneBuildIndex) => EngineHost.LoadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Playables
{
    // Nothing of it is called; GameManager only imports the namespace.
    public class PlayableDirector : Behaviour { }
}
