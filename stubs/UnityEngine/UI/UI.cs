// Stand-in for the Unity engine: the UI components that the game's screens use. Nothing is
// drawn; the player prints texts and clicks buttons by name.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Button : Component
    {
        public bool interactable { get; set; } = true;

        public UnityEvent onClick { get; private set; } = new UnityEvent();

        internal override Component Copy()
        {
            var copy = (Button)base.Copy();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class RawImage : Component
    {
        public Color color { get; set; } = Color.white;
    }
}
