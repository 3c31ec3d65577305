// Stand-in for the Unity engine: objects, components, behaviours and their messages. No part of the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName = "";

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		internal virtual bool isDead
		{
			get { return mDestroyed; }
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.isDead;
			bool yNull = (object)y == null || y.isDead;
			if (xNull || yNull)
				return xNull && yNull;
			return (object)x == (object)y;
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned in this stub; any other Object fails the cast,
			// whereas Unity also clones components.
			GameObject source = (GameObject)original;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			// Only GameObjects are queued; destroying a component does nothing here, unlike Unity,
			// which removes it.
			if (obj is GameObject && obj != null)
				Host.mToDestroy.Add((GameObject)obj);
		}

		/// <summary>
		/// A component argument fails the cast in this stub; Unity keeps the component's
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).mDontDestroy = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.mObjects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents)
						if (type.IsInstanceOfType(c))
							found.Add(c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mIsPrefab;
		internal bool mDontDestroy;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			mIsPrefab = Host.mBuildingPrefab;
			mTransform = (Transform)AddComponentQuietly(typeof(Transform));
			if (!mIsPrefab)
				Host.mObjects.Add(this);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// No OnDisable is sent on deactivation in this stub; Unity sends it.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			mActiveSelf = value;
			if (!wasActive && activeInHierarchy && !Host.mLoadingScene)
				Host.Activate(this);
		}

		public static GameObject Find(string name)
		{
			// Matches on the name alone; Unity also accepts a path of parent and child names
			// joined by a slash.
			foreach (GameObject go in Host.mObjects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.m_Type0) == null)
					AddComponent(need.m_Type0);
			Component added = AddComponentQuietly(type);
			if (!mIsPrefab && !Host.mLoadingScene && activeInHierarchy && added is MonoBehaviour)
				Host.Awaken((MonoBehaviour)added);
			return added;
		}

		internal Component AddComponentQuietly(Type type)
		{
			Component added = (Component)Activator.CreateInstance(type, true);
			added.mGameObject = this;
			mComponents.Add(added);
			Host.SetSerializedDefaults(added);
			return added;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.mComponents)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in go.mTransform.mChildren)
				Collect(child.gameObject, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public string tag
		{
			get { return mGameObject.tag; }
			set { mGameObject.tag = value; }
		}

		internal override bool isDead
		{
			get { return mDestroyed || mGameObject.mDestroyed; }
		}

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return mGameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return mGameObject.GetComponentsInChildren<T>();
		}

		public Renderer renderer { get { return mGameObject.renderer; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public ParticleSystem particleSystem { get { return mGameObject.particleSystem; } }
		public GUIText guiText { get { return mGameObject.guiText; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable in this stub, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Host.FindMessage(GetType(), methodName, 0);
			return Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.mRoutines.RemoveAll(r => r.mOwner == this && r.mName == methodName);
		}

		public void StopAllCoroutines()
		{
			Host.mRoutines.RemoveAll(r => r.mOwner == this);
		}

		public void Invoke(string methodName, float time)
		{
			Host.mInvokes.Add(new Host.Invocation { mOwner = this, mName = methodName, mTimeLeft = time });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
