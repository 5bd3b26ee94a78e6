// Stand-in for the Unity engine (not Unity): what can't happen here (sound, drawing, scenes, quitting)
// is recorded and told; the UI keeps its values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set here until it is overwritten, whereas Unity clears it once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = 1;
        public bool GetBool(string name) => GetInteger(name) != 0;
        public int GetInteger(string name) => parameters.GetValueOrDefault(name);
    }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("sound " + clip?.name);
    }

    public class Texture2D : Object { }

    public class Camera : Component
    {
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.CompareTag("MainCamera"));
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.GetValueOrDefault(path);

        // The host's part: the asset leaves the scene and waits under this name.
        public static void Add(string path, GameObject asset)
        {
            Engine.objects.Remove(asset);
            assets[path] = asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        public static void LogError(object message) => Engine.Print("error " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
            Engine.Print("quit");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string requested;

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
            Engine.Print("load scene " + sceneName);
        }

        /// <summary>
        /// Unity loads the scene with this build index; here the index is only recorded as its
        /// text, so index 0 reads "0".
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex.ToString());
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
