// Stand-in for the Unity player loop: lifecycle calls, coroutines and yield instructions, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;
		internal static bool endOfFrame;

		/// <summary>
		/// The host must call this once per frame. Only Awake, Start, Update and OnDestroy are ever
		/// called, so OnEnable, OnDisable, LateUpdate and FixedUpdate never run, unlike in Unity.
		/// </summary>
		public static void RunFrame()
		{
			Time.Tick();
			frameCount++;
			foreach (MonoBehaviour mb in Behaviours().Where(b => !b.started).ToArray())
			{
				if (mb == null || !mb.gameObject.activeInHierarchy)
				{
					continue;
				}
				mb.started = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.started).ToArray())
			{
				if (mb != null && mb.gameObject.activeInHierarchy)
				{
					Call(mb, "Update");
				}
			}
			ResumeCoroutines(false);
			endOfFrame = true;
			ResumeCoroutines(true);
			endOfFrame = false;
			Keyboard.current.Release();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray())
			{
				Object.DestroyImmediate(go);
			}
			objects.Clear();
			coroutines.Clear();
			Keyboard.current.Release();
			Application.quitRequested = false;
		}

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken);
		}

		private static void ResumeCoroutines(bool atEndOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.Ready(atEndOfFrame))
				{
					c.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				Awake(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken)
			{
				return;
			}
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static bool Call(Component target, string methodName)
		{
			MethodInfo method = null;
			for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
			{
				method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		internal bool stopped;
		internal bool done;
		private object waitFor;
		private int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready(bool atEndOfFrame)
		{
			if (stopped || owner == null)
			{
				return true;
			}
			if (waitFor is WaitForEndOfFrame)
			{
				return atEndOfFrame && yieldFrame <= Engine.frameCount;
			}
			if (atEndOfFrame || yieldFrame >= Engine.frameCount)
			{
				return false;
			}
			switch (waitFor)
			{
				case WaitForSeconds w:
					return Time.realtime >= w.until;
				case CustomYieldInstruction y:
					return !y.keepWaiting;
				case Coroutine other:
					return other.done;
				default:
					return true;
			}
		}

		internal void Advance()
		{
			if (stopped || owner == null)
			{
				done = true;
				return;
			}
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more || stopped)
			{
				done = true;
				return;
			}
			waitFor = routine.Current;
			yieldFrame = Engine.endOfFrame && waitFor is WaitForEndOfFrame ? Engine.frameCount + 1 : Engine.frameCount;
			if (waitFor is WaitForSeconds w)
			{
				w.until = Time.realtime + w.seconds;
			}
			else if (waitFor is IEnumerator nested && !(waitFor is CustomYieldInstruction))
			{
				waitFor = owner.StartCoroutine(nested);
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitWhile(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return predicate(); }
		}
	}

	public static class Time
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();
		private static float last;

		/// <summary>
		/// This is the raw time since the previous Tick, with no upper limit, whereas Unity clamps
		/// deltaTime to Time.maximumDeltaTime.
		/// </summary>
		public static float deltaTime { get; private set; }

		internal static float realtime
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}

		internal static void Tick()
		{
			float now = realtime;
			deltaTime = now - last;
			last = now;
		}
	}
}
