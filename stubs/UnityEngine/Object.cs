// Stand-in for the Unity engine: the base of every engine object. As in Unity, a destroyed
// object compares equal to null.
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool destroyed { get; set; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copy = (original as GameObject).CloneTree(parent);
            copy.name += "(Clone)";
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is handled, and at once; Unity also destroys components and defers
            // destruction until the frame ends.
            if (obj is GameObject gameObject)
            {
                gameObject.MarkDestroyed();
                gameObject.transform.parent = null;
            }
        }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
