/*
 * A screen keeps the object copied from its prefab and finds named elements inside it; Close
 * destroys that object and drops the screen from ScreenManager's list, after which GetScreen no
 * longer returns it.
 */
using UnityEngine;

namespace Game.Scripts.UI.Screens
{
    /// <summary>
    /// A screen made from one prefab. ScreenManager.AddScreen instantiates the prefab as root,
    /// then calls OnLoaded.
    /// </summary>
    public abstract class BaseScreen
    {
        protected GameObject root;

        protected BaseScreen(string prefabPath)
        {
            PrefabPath = prefabPath;
        }

        public string PrefabPath { get; private set; }

        public GameObject Root
        {
            get { return root; }
            internal set { root = value; }
        }

        public abstract string ScreenName { get; }

        public abstract string Layer { get; }

        public virtual void OnLoaded()
        {
        }

        public virtual void Close(object modalResult)
        {
            Object.Destroy(root);
            ScreenManager.Instance.RemoveScreen(this);
        }

        /// <summary>
        /// Valid only once AddScreen has set root; it searches every descendant of root and gives
        /// null when no element has that name.
        /// </summary>
        protected GameObject GetElement(string name)
        {
            return UnityUtils.FindChildByName(root, name);
        }
    }
}
