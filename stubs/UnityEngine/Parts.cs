// Stand-in for the Unity engine's audio, animation, line and render parts (AudioSource, AudioClip,
// Animator, LineRenderer, Renderer, Font), written from what src/ calls. Each keeps what it is told,
// so that it can be read back; nothing is heard or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Font : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> states;

        public void SetTrigger(string name) => SetBool(name, true);
        public void SetBool(string name, bool value) => (states ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => states != null && states.TryGetValue(name, out bool value) && value;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions;

        public void SetPosition(int index, Vector3 position) => (positions ??= new Vector3[2])[index] = position;
    }

    public class Renderer : Component { }
}
