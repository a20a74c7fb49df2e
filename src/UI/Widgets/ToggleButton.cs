using UnityEngine;

namespace Game.Scripts.UI.Widgets
{
    /// <summary>
    /// A button with an on or off state. The state is kept here; the click action changes it.
    /// </summary>
    public class ToggleButton : GenericButton
    {
        public ToggleButton(GameObject buttonObject) : base(buttonObject)
        {
        }

        public bool Toggled { get; set; }

        public void Toggle(bool toggled)
        {
            Toggled = toggled;
        }
    }
}
