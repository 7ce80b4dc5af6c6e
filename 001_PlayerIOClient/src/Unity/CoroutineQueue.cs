using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Unity.Internal
{
	/// <summary>
	/// Runs the client's request coroutines one after another on a hidden engine object that
	/// survives scene loads, so replies arrive on the main loop in the order the requests were made.
	/// </summary>
	public class CoroutineQueue : MonoBehaviour
	{
		static CoroutineQueue instance;
		readonly Queue<IEnumerator> pending = new Queue<IEnumerator>();
		bool running;

		public static void Enqueue(IEnumerator routine)
		{
			if (instance == null)
			{
				var host = new GameObject("PlayerIO-CoroutineQueue");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<CoroutineQueue>();
			}
			instance.pending.Enqueue(routine);
			if (!instance.running)
				instance.StartCoroutine(instance.RunAll());
		}

		IEnumerator RunAll()
		{
			running = true;
			while (pending.Count > 0)
				yield return StartCoroutine(pending.Dequeue());
			running = false;
		}
	}
}
