// Stand-in for the Unity engine (namespace UnityEngine): the player's frame loop and level loading, the part
// of Unity that the host drives. The host registers its levels and a loader that builds each one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static string[] levelNames = { };
		public static Action<int> levelLoader;
		internal static int loadedLevel;
		internal static int? pendingLevel;

		class Coroutine
		{
			public IEnumerator body;
			public double resumeAt;
		}

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static double clock;

		// Destroys every object and builds the level; static fields and PlayerPrefs live on.
		public static void Load (int index)
		{
			foreach (var o in GameObject.scene)
				o.destroyed = true;
			GameObject.scene.Clear();
			coroutines.Clear();
			GUI.labels.Clear();
			pendingLevel = null;
			loadedLevel = index;
			levelLoader(index);
		}

		// One frame: Awake on new components, then Start, FixedUpdate, Update, the coroutines whose wait has
		// run out, LateUpdate and OnGUI, each on the components of active objects that declare it. True when
		// the frame ended by loading a level.
		public static bool Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			foreach (var c in Live().Where(c => !c.awoken))
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			foreach (var c in Live().Where(c => !c.started))
			{
				c.started = true;
				Call(c, "Start");
			}
			Call("FixedUpdate");
			Call("Update");
			foreach (var routine in coroutines.ToArray())
				if (routine.resumeAt <= clock && !Advance(routine))
					coroutines.Remove(routine);
			Call("LateUpdate");
			GUI.labels.Clear();
			Call("OnGUI");
			Input.EndFrame();
			if (pendingLevel == null)
				return false;
			Load(pendingLevel.Value);
			return true;
		}

		internal static void StartCoroutine (IEnumerator body)
		{
			var routine = new Coroutine { body = body };
			if (Advance(routine))
				coroutines.Add(routine);
		}

		static bool Advance (Coroutine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			routine.resumeAt = clock + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		static IEnumerable<Component> Live ()
		{
			return GameObject.scene.ToArray().SelectMany(o => o.components.ToArray()).Where(c => c.gameObject.activeInHierarchy);
		}

		static void Call (string method)
		{
			foreach (var c in Live())
				Call(c, method);
		}

		static void Call (Component c, string method)
		{
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
