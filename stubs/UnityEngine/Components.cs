// Stand-in for Unity (UnityEngine): renderers, lights, camera, 2D colliders, the
// Animator (keeps its parameters, plays nothing), audio, and the blank assets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder for an image.</summary>
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureScale { get; set; }
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        /// <summary>Screen units are world units, one to one; z is kept.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public class CircleCollider2D : Collider2D { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { _bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return _bools.TryGetValue(name, out value) && value;
        }

        /// <summary>A trigger stays set until the host's animation uses it up (ResetTrigger).</summary>
        public void SetTrigger(string name) { _bools[name] = true; }

        public void ResetTrigger(string name) { _bools[name] = false; }
    }

    public struct AnimatorStateInfo { }

    /// <summary>Its callbacks are the host's to call, as the Animator would.</summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>A blank placeholder for a sound, with a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays nothing; keeps what was played and is playing while the clip's length has not passed.</summary>
    public class AudioSource : Behaviour
    {
        private float _startedAt;
        private float _playingLength;
        private bool _playing;
        private bool _paused;

        public readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            // Pitch plays no part in how long a clip counts as playing here, whereas in Unity a
            // pitch of 2 ends a clip in half its length.
            get { return _playing && !_paused && (loop || Time.time - _startedAt < _playingLength); }
        }

        public void Play()
        {
            if (clip != null) StartPlaying(clip);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// volumeScale is ignored in this stub, whereas Unity scales the one-shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            // Unity layers a one-shot over whatever is already playing; this stub instead restarts
            // its single timer and keeps whichever end comes later.
            float left = isPlaying ? _playingLength - (Time.time - _startedAt) : 0f;
            StartPlaying(clip);
            if (left > _playingLength) _playingLength = left;
        }

        private void StartPlaying(AudioClip playing)
        {
            played.Add(playing);
            _startedAt = Time.time;
            _playingLength = playing.length;
            _playing = true;
            _paused = false;
        }

        public void Stop() { _playing = false; }
        public void Pause() { _paused = true; }
        public void UnPause() { _paused = false; }
    }
}
