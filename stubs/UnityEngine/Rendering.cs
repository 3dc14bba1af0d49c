// Stand-in for what Unity's renderer, speaker and animator would show: each keeps its state for
// the host to print and reports what it starts. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public enum SpriteMaskInteraction
    {
        None, VisibleInsideMask, VisibleOutsideMask
    }

    public enum FontStyle
    {
        Normal, Bold
    }

    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public SpriteMaskInteraction maskInteraction;
    }

    public class Material
    {
        public Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public void SetTexture(string property, Texture2D texture) => textures[property] = texture;
    }

    public class MeshRenderer : Renderer
    {
        [NonSerialized] Material own;

        /// <summary>
        /// This renderer's own material, made on first use as in Unity.
        /// </summary>
        public Material material => own ??= new Material();
    }

    public class SkinnedMeshRenderer : MeshRenderer
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Report(this, "play");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Engine.Report(this, "stop");
            }
            isPlaying = false;
        }

        internal override void Call(string message)
        {
            if (message == "Start" && playOnAwake)
            {
                Play();
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Report(this, "particles");
        }

        public void Stop() => isPlaying = false;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add(text);
    }

    /// <summary>
    /// A named state of an Animator's plain state machine. It moves on to next when the bool
    /// parameter "when" holds ("!name": is false), or once it has run its length (0: never), at the
    /// Animator's speed times the float parameter speedParameter if it names one. On entering it
    /// from another state, enter sets what its clip keys.
    /// </summary>
    public class AnimatorState
    {
        public string name;
        public float length;
        public string when;
        public string next;
        public string speedParameter;
        public Action enter;
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;

        /// <summary>
        /// Host: the state machine, entered at its first state; none means parameters only.
        /// </summary>
        public AnimatorState[] states;

        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        AnimatorState current;
        float stateTime;

        /// <summary>
        /// A trigger stays set, and reads as a true bool, since no transition here consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            bools[name] = true;
            Engine.Report(this, "trigger " + name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            Engine.Report(this, name + " = " + value.ToString().ToLower());
        }

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetLayerWeight(int layer, float weight)
        {
            layerWeights[layer] = weight;
            Engine.Report(this, "layer " + layer + " weight " + weight);
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = State?.name };

        AnimatorState State => current ??= states?.Length > 0 ? states[0] : null;

        internal void Step()
        {
            AnimatorState s = State;
            if (s == null)
            {
                return;
            }
            float mult = s.speedParameter != null && floats.ContainsKey(s.speedParameter) ? floats[s.speedParameter] : 1;
            stateTime += Time.deltaTime * speed * mult;
            bool onBool = s.when != null && (s.when[0] == '!' ? !GetBool(s.when.Substring(1)) : GetBool(s.when));
            bool onTime = s.length > 0 && stateTime >= s.length;
            if ((onBool || onTime) && speed != 0)
            {
                current = Array.Find(states, st => st.name == s.next);
                stateTime = 0;
                current?.enter?.Invoke();
            }
        }
    }
}
