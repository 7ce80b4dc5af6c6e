/*
 * Runs enumerators as Unity coroutines on a hidden GameObject that holds a MonoTaskBehaviour,
 * created on the first start or again after the old one is destroyed. Enumerators flagged unique
 * are wrapped in a PausableTask that is given this runner, others in a SingleTask, and an
 * enumerator that is already of that type is used as is. The paused and stopped flags are the
 * runner's shared state, and every StartCoroutine clears both, so a stop request lasts only until
 * the next start.
 */
using UnityEngine;
using Svelto.Tasks;

internal sealed class CoroutineRunner : IRunner
{
	private MonoTaskBehaviour m_monoTaskBehaviour;

	private bool m_paused;

	private bool m_stopAllCoroutines;

	public CoroutineRunner()
	{
	}

	private void secureMonoRunner()
	{
		// Each call makes a new object. On a fresh GameObject the component lookup finds nothing,
		// so AddComponent supplies the behaviour.
		GameObject gameObject = new GameObject(ResourceStrings.DecodeString(-1506049474));
		gameObject.hideFlags = HideFlags.HideInHierarchy;
		MonoTaskBehaviour monoTaskBehaviour = gameObject.GetComponent<MonoTaskBehaviour>();
		MonoTaskBehaviour monoTaskBehaviour2 = monoTaskBehaviour;
		this.m_monoTaskBehaviour = monoTaskBehaviour;
		if (monoTaskBehaviour2 == null)
		{
			this.m_monoTaskBehaviour = gameObject.AddComponent<MonoTaskBehaviour>();
		}
		this.paused = false;
		this.setStopAllCoroutines(false);
	}

	public void StartCoroutine(System.Collections.IEnumerable enumerator, bool isUniqueEnumerator)
	{
		this.StartCoroutine(enumerator.GetEnumerator(), isUniqueEnumerator);
	}

	public void StartCoroutine(System.Collections.IEnumerator enumerator, bool isUniqueEnumerator)
	{
		this.setStopAllCoroutines(false);
		this.paused = false;
		// A destroyed behaviour compares equal to null in Unity. It is rebuilt, except while the
		// application is quitting, when the start is dropped.
		if (this.m_monoTaskBehaviour == null)
		{
			if (MonoTaskBehaviour.isQuitting)
			{
				return;
			}
			this.secureMonoRunner();
		}
		System.Collections.IEnumerator enumerator2;
		if (isUniqueEnumerator)
		{
			enumerator2 = this.wrapInPausableTask(enumerator);
		}
		else
		{
			enumerator2 = this.wrapInSingleTask(enumerator);
		}
		// Unity will not start a coroutine on an inactive GameObject, so the object and the
		// behaviour are switched on first.
		this.m_monoTaskBehaviour.gameObject.SetActive(true);
		this.m_monoTaskBehaviour.enabled = true;
		this.m_monoTaskBehaviour.StartCoroutine(enumerator2);
	}

	private PausableTask wrapInPausableTask(System.Collections.IEnumerator enumerator)
	{
		PausableTask result;
		if (enumerator is PausableTask)
		{
			result = (enumerator as PausableTask);
		}
		else
		{
			result = new PausableTask(enumerator, this);
		}
		return result;
	}

	private SingleTask wrapInSingleTask(System.Collections.IEnumerator enumerator)
	{
		SingleTask result;
		if (enumerator is SingleTask)
		{
			result = (enumerator as SingleTask);
		}
		else
		{
			result = new SingleTask(enumerator);
		}
		return result;
	}

	/// <summary>
	/// Raises the managed stop flag, then stops every Unity coroutine on the behaviour.
	/// </summary>
	public void StopAllCoroutines()
	{
		this.StopManagedCoroutines();
		this.m_monoTaskBehaviour.StopAllCoroutines();
	}

	/// <summary>
	/// Only raises the flag. Unity coroutines keep running; tasks that read stopped must end
	/// themselves.
	/// </summary>
	public void StopManagedCoroutines()
	{
		this.setStopAllCoroutines(true);
	}

	public bool paused
	{
		get
		{
			return this.m_paused;
		}
		set
		{
			this.m_paused = value;
		}
	}

	private void setStopAllCoroutines(bool value)
	{
		this.m_stopAllCoroutines = value;
	}

	public bool stopped
	{
		get
		{
			return this.m_stopAllCoroutines;
		}
	}
}
