// Stand-in for the Unity engine: renderers, materials, texts, cameras, lights, particles and animation. Nothing is drawn. No part of the game.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mSharedMaterial;
		[NonSerialized]
		Material mMaterial;

		public Material sharedMaterial
		{
			get { return mMaterial ?? mSharedMaterial; }
			set
			{
				mSharedMaterial = value;
				mMaterial = null;
			}
		}

		/// <summary>
		/// The renderer's own copy of its material, made on first read.
		/// </summary>
		public Material material
		{
			get
			{
				if (mMaterial == null)
					mMaterial = mSharedMaterial != null ? new Material(mSharedMaterial) : new Material();
				return mMaterial;
			}
			set { mMaterial = value; }
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			mVectors = new Dictionary<string, Vector4>(source.mVectors);
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			mVectors[propertyName] = vector;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			// Only _MainTex is kept, as mainTexture, and any other texture property is dropped;
			// Unity's SetTexture stores a texture under any property name.
			if (propertyName == "_MainTex")
				mainTexture = texture;
		}
	}

	public static class Shader
	{
		internal static Dictionary<string, Vector4> mGlobals = new Dictionary<string, Vector4>();

		public static void SetGlobalVector(string propertyName, Vector4 vector)
		{
			mGlobals[propertyName] = vector;
		}

		public static void SetGlobalFloat(string propertyName, float value)
		{
			mGlobals[propertyName] = new Vector4(value, 0f, 0f, 0f);
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	[RequireComponent(typeof(Renderer))]
	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	/// <summary>
	/// An orthographic projection around the camera's position; its rotation is not taken into account.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Object c in FindObjectsOfType(typeof(Camera)))
					if (((Camera)c).enabled && ((Camera)c).tag == "MainCamera")
						return (Camera)c;
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		float halfWidth
		{
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
				centre.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, centre.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3((position.x - centre.x) / halfWidth / 2f + 0.5f,
				(position.y - centre.y) / orthographicSize / 2f + 0.5f, position.z - centre.z);
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		[NonSerialized]
		float mStartTime = Time.time;

		/// <summary>
		/// withChildren is ignored, and the system counts as alive for duration seconds from when
		/// this component was made, even if it loops; Unity instead reports whether the system is
		/// still emitting or has live particles.
		/// </summary>
		public bool IsAlive(bool withChildren)
		{
			return Time.time - mStartTime < duration;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> mStates = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			mStates.Add(new AnimationState { name = newName });
		}

		public IEnumerator GetEnumerator()
		{
			return mStates.GetEnumerator();
		}
	}
}
