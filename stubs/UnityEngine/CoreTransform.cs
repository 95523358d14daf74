// Stand-in for Unity's Transform: the object hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentRef;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
		public Transform root { get { return parentRef == null ? this : parentRef.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = newParent;
			if (newParent != null) newParent.children.Add(this);
			// Only position and rotation are restored here. localScale is left as it was, so
			// lossyScale can change under a scaled parent, unlike Unity, which also adjusts the
			// scale to keep the world scale.
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			if (gameObject.live && wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
		}

		public Vector3 lossyScale
		{
			get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); }
		}
		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
			set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
			set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}

		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		internal string Path() { return parentRef == null ? gameObject.name : parentRef.Path() + "/" + gameObject.name; }
	}
}
