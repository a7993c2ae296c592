// Stand-in for Unity's Transform and RectTransform: a parent, children and local values; the world
// position is the parent's position plus the local one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentValue; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		/// <summary>
		/// With worldPositionStays the object keeps where it is in the world, as in Unity.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			Quaternion worldRotation = rotation;
			bool was = gameObject.activeInHierarchy;
			parentValue?.children.Remove(this);
			parentValue = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				rotation = worldRotation;
			}
			if (!was && gameObject.activeInHierarchy) gameObject.Activate();
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Turns by the angles in degrees about the object's own axes.
		/// </summary>
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		/// <summary>
		/// Swaps in a RectTransform, as Unity does when a UI component is added.
		/// </summary>
		internal void ToRect()
		{
			var rect = new RectTransform { localPosition = localPosition, localScale = localScale, localRotation = localRotation };
			rect.owner = owner;
			rect.parentValue = parentValue;
			rect.children = children;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(this)] = rect;
			foreach (Transform child in children) child.parentValue = rect;
			owner.components[0] = rect;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
