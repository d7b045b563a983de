// Stand-in for the Unity engine (a host, not rebuilt): assets, animation, audio, colliders and
// cameras. There is no art, sound or physics: clips are blank and only their timing is kept.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private const float placeholder_length = 1f; // there are no clips: each play lasts this long
        private readonly List<AnimationState> states_ = new List<AnimationState> { new AnimationState() };
        private float started_at_ = float.NegativeInfinity;

        public bool isPlaying { get { return Time.time - started_at_ < placeholder_length; } }

        public bool Play()
        {
            started_at_ = Time.time;
            return true;
        }

        public IEnumerator GetEnumerator() { return states_.GetEnumerator(); }
    }

    public class AudioSource : Behaviour
    {
        private float started_at_ = float.NegativeInfinity;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        public bool isPlaying { get { return clip != null && (loop || Time.time - started_at_ < clip.length); } }

        public void Play()
        {
            started_at_ = Time.time;
            Debug.Log("Play sound " + (clip == null ? "none" : clip.name));
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public class Camera : Behaviour { }
}
