// Stand-in for the Unity engine: Transform, plainly (world position is the parent's plus the local one). No part of the game.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero;
		Vector3 mLocalEulerAngles = Vector3.zero;
		Vector3 mLocalScale = new Vector3(1f, 1f, 1f);

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
			set { mLocalPosition = mParent == null ? value : value - mParent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return mLocalEulerAngles; }
			set { mLocalEulerAngles = Wrap(value); }
		}

		public Vector3 eulerAngles
		{
			get { return mParent == null ? mLocalEulerAngles : Wrap(mParent.eulerAngles + mLocalEulerAngles); }
			set { mLocalEulerAngles = Wrap(mParent == null ? value : value - mParent.eulerAngles); }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 worldPosition = position;
				Vector3 worldAngles = eulerAngles;
				if (mParent != null)
					mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null)
					value.mChildren.Add(this);
				position = worldPosition;
				eulerAngles = worldAngles;
			}
		}

		public Transform FindChild(string name)
		{
			foreach (Transform child in mChildren)
				if (child.name == name)
					return child;
			return null;
		}

		public void Translate(Vector3 translation)
		{
			// Moves along the world axes; Unity's Translate moves along the object's own rotated
			// axes by default.
			position = position + translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			// Angles are simply added to the local euler angles; Unity turns the object about its
			// own axes, which gives different angles once more than one axis is involved.
			localEulerAngles = mLocalEulerAngles + eulerAngles;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			if (angle < 0f)
				angle += 360f;
			return angle >= 360f ? 0f : angle;
		}

		static Vector3 Wrap(Vector3 angles)
		{
			return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
		}
	}
}
