// Stand-in for the rest of the Unity engine that the game calls, not Unity itself: Time, Random,
// Debug, Application, Input, the attributes, the plain components (CanvasGroup, Animator,
// AudioSource, a sphere Collider), coroutine yields, UnityEngine.UI's Text and Image, and
// UnityEngine.SceneManagement. Only the members that the game, the other stand-ins and the example call.
using System;
using System.Collections;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        // The folder where the game saves; the host sets it.
        public static string persistentDataPath { get; set; }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }
    }

    public static class Input
    {
        // The value that the host holds for the axis (EngineHost.SetAxis), 0 if none.
        public static float GetAxis(string axisName)
        {
            return EngineHost.axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Debug.Log("Sound: " + name + " plays");
        }
    }

    // A sphere about the object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float until;
        internal Coroutine inner;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return EngineHost.activeScene;
        }

        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (EngineHost.SceneIndex(sceneName) < 0)
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
            }
            LoadScene(EngineHost.SceneIndex(sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.pendingScene = sceneBuildIndex;
        }
    }
}
