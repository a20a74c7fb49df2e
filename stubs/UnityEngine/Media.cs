// Stand-in for the Unity engine: animation, sound and text assets. Nothing is drawn or heard:
// the Animator keeps its last trigger for the screen print, and a played clip is printed as a
// sound line.
namespace UnityEngine
{
    public class Animator : Component
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class AudioSource : Component
    {
        public bool mute { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
            {
                Engine.Print("sound: " + clip.name);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}
