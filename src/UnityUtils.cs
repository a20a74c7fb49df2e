using UnityEngine;

namespace Game.Scripts
{
    public static class UnityUtils
    {
        /// <summary>
        /// The first descendant with that name, depth first, inactive ones included. Null when
        /// there is none.
        /// </summary>
        public static GameObject FindChildByName(GameObject parent, string name)
        {
            foreach (Transform child in parent.transform)
            {
                if (child.gameObject.name == name)
                {
                    return child.gameObject;
                }
                GameObject found = FindChildByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
