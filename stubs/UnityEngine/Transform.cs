// Stand-in for the Unity engine (UnityEngine): the transform hierarchy. Rotations turn about the
// z axis only, as in a 2D game: x and y angles are kept but do not turn child positions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A parent-child tree where world position, angles and scale are worked out on each read by
	/// walking up through parents, and setters turn world values back into local ones. SetParent
	/// keeps Host.roots and the children lists in step and tells Host when activeInHierarchy flips.
	/// </summary>
	public class Transform : Component
	{
		Vector3 localPos;
		Vector3 localEuler;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public bool hasChanged;

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; hasChanged = true; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; hasChanged = true; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		/// <summary>Angles in degrees, each kept between 0 and 360.</summary>
		public Vector3 localEulerAngles
		{
			get { return localEuler; }
			set { localEuler = Wrap(value); hasChanged = true; }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEuler : Wrap(parentTransform.eulerAngles + localEuler); }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 up { get { return Turn(new Vector3(0, 1, 0), eulerAngles.z); } }
		/// <summary>
		/// Always the world z axis here, unlike Unity, where forward turns with the object's
		/// rotation.
		/// </summary>
		public Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		/// <summary>Moves this object under newParent, keeping where it stands in the world by default.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform) {
				return;
			}
			Vector3 worldPosition = position;
			Vector3 worldEuler = eulerAngles;
			Vector3 worldScale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform == null) {
				Host.roots.Remove(gameObject);
			} else {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent == null) {
				gameObject.rootInScene = true;
				Host.roots.Add(gameObject);
			} else {
				newParent.children.Add(this);
			}
			if (worldPositionStays) {
				position = worldPosition;
				eulerAngles = worldEuler;
				localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
			}
			hasChanged = true;
			if (was != gameObject.activeInHierarchy) {
				Host.ActivationChanged(gameObject, !was);
			}
		}

		/// <summary>Puts a freshly copied object under its parent without moving or waking it.</summary>
		internal void Attach(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		internal void Detach()
		{
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
		}

		internal void CopyPose(Transform other)
		{
			localPos = other.localPos;
			localEuler = other.localEuler;
			localScl = other.localScl;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Turn(Vector3.Scale(lossyScale, point), eulerAngles.z);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Divide(Turn(point - position, -eulerAngles.z), lossyScale);
		}

		static Vector3 Turn(Vector3 v, float degrees)
		{
			double radians = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		/// <summary>Divides by each axis; a zero scale gives zero on that axis.</summary>
		static Vector3 Divide(Vector3 v, Vector3 scale)
		{
			return new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, scale.z == 0 ? 0 : v.z / scale.z);
		}

		static Vector3 Wrap(Vector3 angles)
		{
			return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			if (angle < 0) {
				angle += 360f;
			}
			return angle >= 360f ? 0 : angle;
		}
	}
}
