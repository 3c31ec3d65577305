// Stand-in for the Unity engine: the frame loop, scenes, input, time and the application. No part of the game.
// Host is the host-facing side (not Unity API): it registers scene builders, steps frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		public static Action<string> Output = Console.WriteLine;
		public static bool HasQuit;

		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<GameObject> mToDestroy = new List<GameObject>();
		internal static List<Routine> mRoutines = new List<Routine>();
		internal static List<Invocation> mInvokes = new List<Invocation>();
		internal static bool mBuildingPrefab;
		internal static bool mLoadingScene;
		static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> mMessages = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider, Collider)> mOverlaps = new HashSet<(Collider, Collider)>();
		static string mPendingLevel;

		internal class Routine
		{
			public MonoBehaviour mOwner;
			public IEnumerator mRoutine;
			public string mName;
			public float mWaitLeft;
			public int mStartFrame;
		}

		internal class Invocation
		{
			public MonoBehaviour mOwner;
			public string mName;
			public float mTimeLeft;
		}

		public static void Print(string line)
		{
			Output(line);
		}

		public static void Register(string sceneName, Action builder)
		{
			mScenes[sceneName] = builder;
		}

		/// <summary>
		/// Objects made inside build are prefabs: kept out of the scene and sent no messages until
		/// instantiated.
		/// </summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			mBuildingPrefab = true;
			try
			{
				return build();
			}
			finally
			{
				mBuildingPrefab = false;
			}
		}

		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in mObjects.ToArray())
				if (!go.mDestroyed && !KeptOnLoad(go))
					DestroyNow(go);
			Application.loadedLevelName = sceneName;
			Print("scene: " + sceneName);
			Action build;
			if (!mScenes.TryGetValue(sceneName, out build))
			{
				Print("error: scene " + sceneName + " is not registered");
				return;
			}
			// As a scene file loads: every object and field first, then Awake and OnEnable.
			int loaded = mObjects.Count;
			mLoadingScene = true;
			try
			{
				build();
			}
			finally
			{
				mLoadingScene = false;
			}
			foreach (GameObject go in mObjects.GetRange(loaded, mObjects.Count - loaded))
				if (go.transform.mParent == null && go.activeInHierarchy)
					Activate(go);
		}

		/// <summary>
		/// Forgets every object and all timing and input, for a fresh start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in mObjects)
				go.mDestroyed = true;
			mObjects.Clear();
			mToDestroy.Clear();
			mRoutines.Clear();
			mInvokes.Clear();
			mOverlaps.Clear();
			mPendingLevel = null;
			mLoadingScene = false;
			HasQuit = false;
			Time.timeScale = 1f;
			Input.mKeysHeld.Clear();
			Input.mKeysDown.Clear();
			Input.mMouseHeld = Input.mMouseDown = Input.mMouseUp = false;
			Input.acceleration = Vector3.zero;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !HasQuit; i++)
				Step();
		}

		public static void Step()
		{
			Time.frameCount++;
			// Time advances by one fixed frame rather than by the wall clock, so
			// realtimeSinceStartup and deltaTime never vary between frames, unlike in Unity.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour b in Behaviours(false))
				if (!b.mStarted && b.gameObject.activeInHierarchy)
				{
					b.mStarted = true;
					Send(b, "Start", null);
				}
			// FixedUpdate goes out exactly once per frame with the frame's deltaTime, whereas
			// Unity runs it on its own fixed timestep, zero or more times per frame.
			if (Time.timeScale > 0f)
			{
				SendToStarted("FixedUpdate");
				MoveBodies();
			}
			SendToStarted("Update");
			foreach (AudioSource source in Components<AudioSource>())
				source.Tick(FrameTime);
			RunTimers();
			// Trigger messages come after Update and the coroutines here; Unity sends them in the
			// physics step, before Update.
			CheckTriggers();
			SendToStarted("LateUpdate");

			foreach (GameObject go in mToDestroy.ToArray())
				if (!go.mDestroyed)
					DestroyNow(go);
			mToDestroy.Clear();
			if (mPendingLevel != null)
			{
				string level = mPendingLevel;
				mPendingLevel = null;
				LoadScene(level);
			}
			Input.mMouseDown = Input.mMouseUp = false;
			Input.mKeysDown.Clear();
		}

		public static void MoveMouse(Vector3 screenPosition)
		{
			Input.mousePosition = screenPosition;
		}

		public static void PressMouse(bool down)
		{
			Input.mMouseHeld = down;
			if (down)
				Input.mMouseDown = true;
			else
				Input.mMouseUp = true;
		}

		public static void PressKey(string key, bool down)
		{
			if (down)
			{
				Input.mKeysHeld.Add(key);
				Input.mKeysDown.Add(key);
			}
			else
				Input.mKeysHeld.Remove(key);
		}

		public static void Tilt(float x)
		{
			Input.acceleration = new Vector3(x, 0f, 0f);
		}

		internal static void LoadLevelAtEndOfFrame(string name)
		{
			mPendingLevel = name;
		}

		static bool KeptOnLoad(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.mParent)
				if (t.gameObject.mDontDestroy)
					return true;
			return false;
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.mChildren.ToArray())
				DestroyNow(child.gameObject);
			// OnDestroy is sent with no OnDisable before it, unlike Unity.
			foreach (Component c in go.mComponents)
				if (c is MonoBehaviour && ((MonoBehaviour)c).mAwoken)
					Send((MonoBehaviour)c, "OnDestroy", null);
			go.mDestroyed = true;
			foreach (Component c in go.mComponents)
				c.mDestroyed = true;
			mObjects.Remove(go);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour)
					Awaken((MonoBehaviour)c);
			foreach (Transform child in go.transform.mChildren.ToArray())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (!b.mAwoken)
			{
				b.mAwoken = true;
				Send(b, "Awake", null);
			}
			if (b.enabled && b.gameObject.activeInHierarchy)
				Send(b, "OnEnable", null);
		}

		/// <summary>
		/// As Unity's serializer leaves them: arrays that nothing set are empty, strings are "".
		/// </summary>
		internal static void SetSerializedDefaults(Component c)
		{
			foreach (FieldInfo field in SerializedFields(c.GetType()))
				if (field.GetValue(c) == null)
				{
					if (field.FieldType.IsArray)
						field.SetValue(c, Array.CreateInstance(field.FieldType.GetElementType(), 0));
					else if (field.FieldType == typeof(string))
						field.SetValue(c, "");
				}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			bool engineType = type.Assembly == typeof(Host).Assembly;
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType) || t == typeof(Transform))
						continue;
					if (engineType || field.IsPublic || field.IsDefined(typeof(SerializeField), false))
						yield return field;
				}
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CloneHierarchy(original, copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component)
					foreach (FieldInfo field in SerializedFields(pair.Key.GetType()))
						field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy && !mLoadingScene)
				Activate(copy);
			return copy;
		}

		static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.mActiveSelf = original.mActiveSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.mComponents)
				if (!(c is Transform))
				{
					Component added = copy.AddComponentQuietly(c.GetType());
					if (c is Behaviour)
						((Behaviour)added).enabled = ((Behaviour)c).enabled;
					copies[c] = added;
				}
			foreach (Transform child in original.transform.mChildren)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, copies);
				childCopy.transform.mParent = copy.transform;
				copy.transform.mChildren.Add(childCopy.transform);
			}
			return copy;
		}

		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			Object copy;
			if (value is Object && copies.TryGetValue((Object)value, out copy))
				return copy;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(CopyValue(array.GetValue(i), copies), i);
				return array;
			}
			return value;
		}

		internal static MethodInfo FindMessage(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (mMessages.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						found = m;
			mMessages[key] = found;
			return found;
		}

		/// <summary>
		/// Calls a message method if the behaviour has one; an exception is printed and the frame
		/// goes on, as in the engine.
		/// </summary>
		static void Send(MonoBehaviour b, string message, object argument)
		{
			MethodInfo method = FindMessage(b.GetType(), message, argument == null ? 0 : 1);
			if (method != null)
				Call(b, method, argument == null ? null : new object[] { argument });
		}

		static object Call(MonoBehaviour b, MethodInfo method, object[] arguments)
		{
			try
			{
				return method.Invoke(b, arguments);
			}
			catch (TargetInvocationException e)
			{
				Print("error: " + b.GetType().Name + "." + method.Name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		static List<MonoBehaviour> Behaviours(bool startedOnly)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in Components<MonoBehaviour>())
				if (b.enabled && b.mAwoken && (b.mStarted || !startedOnly))
					found.Add(b);
			return found;
		}

		static List<T> Components<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in mObjects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents)
						if (c is T)
							found.Add((T)c);
			return found;
		}

		static void SendToStarted(string message)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				if (!b.isDead && b.gameObject.activeInHierarchy)
					Send(b, message, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Routine r = new Routine { mOwner = owner, mRoutine = routine, mName = name, mStartFrame = Time.frameCount };
			if (Resume(r))
				mRoutines.Add(r);
			return new Coroutine();
		}

		static bool Resume(Routine r)
		{
			bool more;
			try
			{
				more = r.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Print("error: " + r.mOwner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
				return false;
			}
			WaitForSeconds wait = more ? r.mRoutine.Current as WaitForSeconds : null;
			r.mWaitLeft = wait != null ? wait.mSeconds : 0f;
			return more;
		}

		static void RunTimers()
		{
			foreach (Invocation call in mInvokes.ToArray())
			{
				call.mTimeLeft -= Time.deltaTime;
				if (call.mTimeLeft <= 0f)
				{
					mInvokes.Remove(call);
					if (!call.mOwner.isDead)
						Call(call.mOwner, FindMessage(call.mOwner.GetType(), call.mName, 0), null);
				}
			}
			foreach (Routine r in mRoutines.ToArray())
			{
				if (!mRoutines.Contains(r) || r.mStartFrame == Time.frameCount)
					continue;
				if (r.mOwner.isDead || !r.mOwner.gameObject.activeInHierarchy)
				{
					mRoutines.Remove(r);
					continue;
				}
				r.mWaitLeft -= Time.deltaTime;
				WWW download = r.mRoutine.Current as WWW;
				// Only WaitForSeconds and WWW hold a coroutine back; yielding a Coroutine resumes
				// on the next frame instead of waiting for it to finish, as Unity would.
				if (r.mWaitLeft > 0f || (download != null && !download.isDone))
					continue;
				if (!Resume(r))
					mRoutines.Remove(r);
			}
		}

		static void MoveBodies()
		{
			// The connected body is snapped onto the joint's position, dropping any offset between
			// them and not following rotation, whereas Unity's FixedJoint keeps the pose they had
			// when joined.
			foreach (FixedJoint joint in Components<FixedJoint>())
				if (joint.connectedBody != null)
					joint.connectedBody.transform.position = joint.transform.position;
			// Bodies move by velocity alone, with no gravity, drag or collision response, unlike
			// Unity's physics.
			foreach (Rigidbody body in Components<Rigidbody>())
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
		}

		/// <summary>
		/// OnTriggerEnter goes to both objects when a collider starts to overlap a trigger and one of
		/// the two has a Rigidbody.
		/// </summary>
		static void CheckTriggers()
		{
			// Only OnTriggerEnter exists here: no OnTriggerStay, OnTriggerExit or collision
			// messages are ever sent, though Unity sends all of them.
			List<Collider> colliders = Components<Collider>().FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
				if (a.attachedRigidbody != null)
					foreach (Collider b in colliders)
						if (a != b && (a.isTrigger || b.isTrigger) && !overlaps.Contains((b, a)) && a.Overlaps(b))
						{
							overlaps.Add((a, b));
							if (!mOverlaps.Contains((a, b)) && !mOverlaps.Contains((b, a)))
							{
								SendToObject(a.gameObject, b);
								SendToObject(b.gameObject, a);
							}
						}
			mOverlaps = overlaps;
		}

		static void SendToObject(GameObject go, Collider other)
		{
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour && !c.isDead)
					Send((MonoBehaviour)c, "OnTriggerEnter", other);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static bool mMouseHeld;
		internal static bool mMouseDown;
		internal static bool mMouseUp;
		internal static HashSet<string> mKeysHeld = new HashSet<string>();
		internal static HashSet<string> mKeysDown = new HashSet<string>();

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		/// <summary>
		/// No touches in this stub: touchCount is always zero and GetTouch always throws, while
		/// Unity reports the device's touches.
		/// </summary>
		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index");
		}

		/// <summary>
		/// Only button 0 is tracked by GetMouseButtonDown and GetMouseButtonUp here; Unity also
		/// reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mMouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mMouseUp;
		}

		public static bool GetKey(string name)
		{
			return mKeysHeld.Contains(name);
		}

		public static bool GetKeyDown(string name)
		{
			return mKeysDown.Contains(name);
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub; Unity reports the real display size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Print("log: " + message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name)
		{
			Host.LoadLevelAtEndOfFrame(name);
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL; Unity opens it.
			Host.Print("application: open " + url);
		}

		/// <summary>
		/// Quit sends no OnApplicationQuit to behaviours in this stub, unlike Unity.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.HasQuit = true;
			Host.Print("application: quit");
		}
	}
}
