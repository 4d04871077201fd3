// Stand-in for Unity's attributes, Time, Input, Debug, Gizmos, Application, JsonUtility and SceneManager.
// Host-facing members: Input.SetAxis/PressKey/PressMouseButton, Application.RunFrame/Focus/isPlaying and a settable
// persistentDataPath, SceneManager.AddScene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.FrameTime * timeScale;
        /// <summary>
        /// Read-only here and equal to the frame time; in Unity fixedDeltaTime is a setting, 0.02
        /// by default.
        /// </summary>
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float time => (float)Engine.Now;
        public static int frameCount => Engine.Frame;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<object> pressed = new HashSet<object>(), seen = new HashSet<object>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => seen.Contains(key);
        public static bool GetMouseButtonDown(int button) => seen.Contains(button);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static void PressMouseButton(int button) => pressed.Add(button);

        internal static void BeginFrame() { seen.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() => seen.Clear();
        internal static void Clear() { axes.Clear(); pressed.Clear(); seen.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        /// <summary>
        /// The body is empty: nothing is drawn, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>Set by the host (tests use a temporary folder); by default a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        /// <summary>True from the first scene load until Quit.</summary>
        public static bool isPlaying => Engine.SceneLoaded;

        /// <summary>
        /// Unlike Unity, the host process goes on running; the engine is cleared and all axis and
        /// key input is reset.
        /// </summary>
        public static void Quit()
        {
            Engine.SendAll("OnApplicationQuit");
            Engine.Clear();
            Input.Clear();
        }

        /// <summary>Host-facing: one frame of 0.02 s.</summary>
        public static void RunFrame() => Engine.RunFrame();

        /// <summary>Host-facing: the window gains or loses focus.</summary>
        public static void Focus(bool focus) => Engine.SendAll("OnApplicationFocus", focus);
    }

    public static class JsonUtility
    {
        /// <summary>Public and [SerializeField] fields, never properties, as Unity's serializer.</summary>
        private sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var fields = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)))));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj, bool prettyPrint) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>The live objects at the root, those kept across loads included.</summary>
        public GameObject[] GetRootGameObjects() => Engine.Objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        private static string active;

        static SceneManager() => Engine.Cleared += () => { scenes.Clear(); loading.Clear(); active = null; };

        /// <summary>Host-facing: registers a scene by name with the code that builds its objects.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Activates at the end of the frame; with no scene loaded yet it activates at once.</summary>
        public static void LoadScene(string sceneName)
        {
            AsyncOperation op = LoadSceneAsync(sceneName);
            if (op != null && active == null) ActivatePending();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { sceneName = sceneName };
            loading.Add(op);
            return op;
        }

        internal static void ActivatePending()
        {
            while (loading.Count > 0 && loading[0].allowSceneActivation)
            {
                AsyncOperation op = loading[0];
                loading.RemoveAt(0);
                Engine.UnloadScene();
                active = op.sceneName;
                Engine.SceneLoaded = true;
                Engine.Build(scenes[op.sceneName]);
            }
        }
    }
}
