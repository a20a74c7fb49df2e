/*
 * Creates on first access the object that every screen goes under. Each screen's prefab copy is
 * placed under a child named by its Layer, and the open screens are kept in a list that is
 * searched by ScreenName. FadeIn and FadeOut only wait FADE_TIME seconds through a Core coroutine
 * before running their action.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Scripts.MonoBehavior;

namespace Game.Scripts.UI.Screens
{
    /// <summary>
    /// Keeps the open screens. Each screen's prefab is instantiated under an object named by its
    /// Layer, below the one canvas that carries this manager.
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        const float FADE_TIME = 0.25f;

        static ScreenManager instance;
        readonly List<BaseScreen> screens = new List<BaseScreen>();

        public static ScreenManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("Canvas").AddComponent<ScreenManager>();
                }
                return instance;
            }
        }

        public void AddScreen(BaseScreen screen)
        {
            // The first screen on a Layer creates that child, and later screens share it: two
            // Popup screens both go under one Popup object.
            GameObject layer = UnityUtils.FindChildByName(gameObject, screen.Layer);
            if (layer == null)
            {
                layer = new GameObject(screen.Layer);
                layer.transform.parent = transform;
            }
            screen.Root = Instantiate(Resources.Load<GameObject>(screen.PrefabPath), layer.transform);
            screens.Add(screen);
            // Runs last because OnLoaded looks up elements under Root, which must already be set.
            screen.OnLoaded();
        }

        public void RemoveScreen(BaseScreen screen)
        {
            screens.Remove(screen);
        }

        public BaseScreen GetScreen(string screenName)
        {
            // Returns the first match in opening order, or null when no open screen has that name.
            return screens.Find(screen => screen.ScreenName == screenName);
        }

        public void FadeIn(System.Action action)
        {
            Fade(action);
        }

        public void FadeOut(System.Action action)
        {
            Fade(action);
        }

        void Fade(System.Action action)
        {
            Core core = Core.Instance;
            core.GameStartCoroutine(core.Wait(FADE_TIME, () => action?.Invoke()));
        }
    }
}
