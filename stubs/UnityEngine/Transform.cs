// Stand-in for the Unity engine's Transform and RectTransform: a position, rotation and scale
// relative to the parent, written from what the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public Transform Find(string name) => Children().FirstOrDefault(t => t.gameObject.name == name);

        internal List<Transform> Children() =>
            Engine.objects.Select(g => g.transform).Where(t => ReferenceEquals(t.parent, this)).ToList();
    }

    public class RectTransform : Transform
    {
        /// <summary>(host) The rectangle that the layout gives this element.</summary>
        public Rect rect;
        public Vector2 anchoredPosition;
    }
}
