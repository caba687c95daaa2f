// Stand-in for Unity's Transform and RectTransform: a position and rotation local to a parent, so
// that a child moves and turns with it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Set by the host while it builds a scene; the local position and rotation are kept.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 TransformPoint(Vector3 _point)
		{
			return position + rotation * _point;
		}

		public Vector3 InverseTransformPoint(Vector3 _point)
		{
			return Quaternion.Inverse(rotation) * (_point - position);
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 _translation)
		{
			position += rotation * _translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
