/*
 * Holds the Button found on a UI object. Intialize attaches a listener that plays a named
 * AudioManager sound and then the action. The enable and disable calls switch interactable and
 * tint an image only if one was passed to SetButtonImage.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Scripts.Audio;

namespace Game.Scripts.UI.Widgets
{
    /// <summary>
    /// Wraps the Button on a UI object: a click plays the button's sound, then runs its action.
    /// </summary>
    public class GenericButton
    {
        protected Button button;
        RawImage buttonImage;

        public GenericButton(GameObject buttonObject)
        {
            button = buttonObject.GetComponent<Button>();
        }

        /// <summary>
        /// Each call adds one more listener, so two calls on the same button play the sound and run
        /// an action twice per click.
        /// </summary>
        public void Intialize(UnityAction action, string soundName)
        {
            button.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlaySound(soundName);
                action();
            });
        }

        public void SetButtonImage(RawImage image)
        {
            buttonImage = image;
        }

        public void DisableButton()
        {
            button.interactable = false;
            // Without SetButtonImage only interactable changes and the button keeps its colour.
            if (buttonImage != null)
            {
                buttonImage.color = Color.gray;
            }
        }

        public void EnableButton()
        {
            button.interactable = true;
            if (buttonImage != null)
            {
                buttonImage.color = Color.white;
            }
        }
    }
}
