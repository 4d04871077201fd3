// Stand-in for Unity's animator, audio, sprites, materials and UI (UnityEngine.UI, TextMesh Pro), and for the
// Cinemachine camera and the A* Seeker. Host-facing: Animator.AddEvent stands in for the clips' animation events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Material : Object
    {
        [NonSerialized] private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float v) ? v : 0f;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material;
        public Color color = Color.white;
    }

    [Serializable]
    public class AnimationEvent
    {
        public string parameter, method;
        public float seconds;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public List<AnimationEvent> events = new List<AnimationEvent>();

        /// <summary>Host-facing: setting this trigger, or this bool to true, calls method on this object seconds later.</summary>
        public void AddEvent(string parameter, float seconds, string method) =>
            events.Add(new AnimationEvent { parameter = parameter, seconds = seconds, method = method });

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was) Play(name);
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetTrigger(string name) { parameters[name] = true; Play(name); }
        public void ResetTrigger(string name) => parameters[name] = false;

        private void Play(string parameter)
        {
            foreach (AnimationEvent e in events)
                if (e.parameter == parameter)
                    Engine.AddTimer(this, null, e.seconds, -1f, () =>
                    {
                        if (enabled && gameObject.activeInHierarchy) Engine.SendToObject(gameObject, e.method);
                    });
        }
    }

    /// <summary>No sound device: a clip started while not muted is logged.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>Starts within the first frame, after the Start calls that may mute it.</summary>
        internal override void EngineAwake()
        {
            if (playOnAwake && clip != null) Engine.AddTimer(this, null, 0f, -1f, Play);
        }

        public void Play()
        {
            // isPlaying stays true until Stop is called, even for a clip that does not loop,
            // whereas in Unity it turns false once a non-looping clip finishes.
            isPlaying = true;
            if (!mute && clip != null) Debug.Log($"[audio] {name} plays {clip.name}");
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip shot)
        {
            if (!mute && shot != null) Debug.Log($"[audio] {name} plays {shot.name} once");
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        [NonSerialized] private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Material material;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// The value is kept exactly as assigned, with no clamping and no change event, unlike
        /// Unity's Slider, which clamps it to minValue and maxValue (0 and 1 by default) and raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        [NonSerialized] private readonly ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => clicked;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        /// <summary>
        /// Follow is only stored and no camera moves, whereas a Cinemachine virtual camera tracks
        /// the transform it follows.
        /// </summary>
        public Transform Follow { get; set; }
    }
}

namespace Pathfinding
{
    using UnityEngine;

    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    /// <summary>No grid: a path is the straight line from start to end, delivered on the next frame.</summary>
    public class Seeker : MonoBehaviour
    {
        [NonSerialized] private Path pending;
        [NonSerialized] private OnPathDelegate callback;
        [NonSerialized] private int requested;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            pending = new Path { vectorPath = { start, end } };
            this.callback = callback;
            requested = Time.frameCount;
            return pending;
        }

        public bool IsDone() => pending == null;

        private void Update()
        {
            if (pending == null || Time.frameCount <= requested) return;
            Path done = pending;
            pending = null;
            callback?.Invoke(done);
        }
    }
}
