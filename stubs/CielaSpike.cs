// Stands in for Thread Ninja (CielaSpike, served by no registry): a coroutine whose steps after Ninja.JumpBack run on a background thread.
using System;
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
	public static class Ninja
	{
		public static readonly object JumpBack = new object();
		public static readonly object JumpToUnity = new object();
	}

	public class Task : IEnumerator
	{
		private readonly IEnumerator routine;
		private bool background;
		private bool ended;
		private System.Threading.Tasks.Task step;
		private object current;

		internal Task(IEnumerator routine)
		{
			this.routine = routine;
		}

		object IEnumerator.Current
		{
			get { return current; }
		}

		bool IEnumerator.MoveNext()
		{
			current = null;
			if (step != null)
			{
				if (!step.IsCompleted)
				{
					return true;
				}
				step = null;
				if (ended)
				{
					return false;
				}
			}
			while (true)
			{
				if (background)
				{
					step = System.Threading.Tasks.Task.Run(RunInBackground);
					return true;
				}
				if (!routine.MoveNext())
				{
					return false;
				}
				if (routine.Current == Ninja.JumpBack)
				{
					background = true;
				}
				else if (routine.Current != Ninja.JumpToUnity)
				{
					current = routine.Current;
					return true;
				}
			}
		}

		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		private void RunInBackground()
		{
			try
			{
				while (routine.MoveNext())
				{
					if (routine.Current == Ninja.JumpToUnity)
					{
						background = false;
						return;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			ended = true;
		}
	}

	public static class ThreadNinjaMonoBehaviourExtensions
	{
		/// <summary>
		/// In this stub the routine starts on Unity's thread and moves to a background thread only
		/// at Ninja.JumpBack, whereas Thread Ninja starts it in the background; this Task also has
		/// no State or Cancel.
		/// </summary>
		public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
		{
			task = new Task(routine);
			return behaviour.StartCoroutine(task);
		}
	}
}
