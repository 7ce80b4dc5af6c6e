/*
 * Builds AI mind components on a container GameObject and keeps lists of registered minds and path
 * controllers. CreateMind, which copies the tuning of an existing mind for a respawn, and
 * CreateBotMind, which takes it from an AIBot plus explicit lifetime values, both go through
 * BuildMind. BuildMind adds an AIMind and a RemoveAIAfterDelay through the injected
 * MonoBehaviourFactory and links the two. Building a mind does not register it: callers call
 * RegisterMind and UnregisterMind separately, and PickRandomNode reads the registered minds to
 * skip paths they are already heading along. The injected properties must be set before any build
 * or command method runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Svelto.Context;
using Svelto.IoC;
using Svelto.DataStructures;
using Simulation;

internal sealed class AIMindFactory
{
	private MonoBehaviourFactory m_monoFactory;

	private DependencyContainer m_locator;

	private GameStateService m_registry;

	/// <summary>
	/// RegisterMind adds without checking, so the same mind can be listed twice, and each
	/// UnregisterMind call removes only its first occurrence.
	/// </summary>
	private List<AIMind> m_minds = new List<AIMind>();

	/// <summary>
	/// These are the candidates PickRandomNode draws from, in registration order.
	/// </summary>
	private List<PathController> m_pathControllers = new List<PathController>();

	public AIMindFactory()
	{
	}

	[Inject]
	public MonoBehaviourFactory MonoFactory
	{
		private get
		{
			return this.m_monoFactory;
		}
		set
		{
			this.m_monoFactory = value;
		}
	}

	/// <summary>
	/// Used to create commands, passing the mind's aiIndex as the constructor argument.
	/// </summary>
	[Inject]
	public DependencyContainer Locator
	{
		private get
		{
			return this.m_locator;
		}
		set
		{
			this.m_locator = value;
		}
	}

	[Inject]
	public GameStateService Registry
	{
		private get
		{
			return this.m_registry;
		}
		set
		{
			this.m_registry = value;
		}
	}

	/// <summary>
	/// Counts registered minds only, not every mind that was built.
	/// </summary>
	public int GetMindCount()
	{
		return this.m_minds.Count;
	}

	/// <summary>
	/// A respawned mind reuses the speed, size, shooting and lifetime settings of the mind it
	/// replaces.
	/// </summary>
	public AIMind CreateMind(GameObject _containerObject, Cube _cube, FasterList<Transform> _spawnPoints, AIMind _aiMindToRespawn)
	{
		return this.BuildMind(_containerObject, _cube, _spawnPoints, _aiMindToRespawn.maxSpeed, _aiMindToRespawn.maxTurningSpeed, _aiMindToRespawn.largeMachine, _aiMindToRespawn.shootingInfo, _aiMindToRespawn.totalLifeTime, _aiMindToRespawn.respawnAfterStuck, _aiMindToRespawn.respawnDistance);
	}

	/// <summary>
	/// The bot's MaxSafeSpeed becomes the mind's maxSpeed; the lifetime values come from the
	/// caller, not from the bot.
	/// </summary>
	public AIMind CreateBotMind(GameObject _containerObject, Cube _cube, FasterList<Transform> _spawnPoints, AIBot _aiBotToUse, float _totalLifetime, float _respawnAfterStuck, float _respawnDistance)
	{
		return this.BuildMind(_containerObject, _cube, _spawnPoints, _aiBotToUse.MaxSafeSpeed, _aiBotToUse.MaxTurningSpeed, _aiBotToUse.LargeMachine, _aiBotToUse.ShootingInfo, _totalLifetime, _respawnAfterStuck, _respawnDistance);
	}

	/// <summary>
	/// The mind is initialised with its cube and spawn points before its tuning fields are set, and
	/// the same lifetime, stuck and distance values are copied onto the RemoveAIAfterDelay
	/// component, which keeps a reference back to the mind.
	/// </summary>
	private AIMind BuildMind(GameObject _containerObject, Cube _cube, FasterList<Transform> _spawnPoints, float _maxSafeSpeed, float _maxTurningSpeed, bool _largeMachine, AIShootingInfo _shootingInfo, float _totalLifetime, float _respawnAfterStuck, float _respawnDistance)
	{
		AIMind aIMind = this.MonoFactory.Build<AIMind>(() => _containerObject.AddComponent<AIMind>());
		aIMind.InitialiseBot(_cube, _spawnPoints);
		aIMind.maxSpeed = _maxSafeSpeed;
		aIMind.maxTurningSpeed = _maxTurningSpeed;
		aIMind.largeMachine = _largeMachine;
		aIMind.totalLifeTime = _totalLifetime;
		aIMind.respawnAfterStuck = _respawnAfterStuck;
		aIMind.respawnDistance = _respawnDistance;
		aIMind.shootingInfo = _shootingInfo;
		RemoveAIAfterDelay removeAIAfterDelay = this.MonoFactory.Build<RemoveAIAfterDelay>(() => _containerObject.AddComponent<RemoveAIAfterDelay>());
		removeAIAfterDelay.totalLifeTime = _totalLifetime;
		removeAIAfterDelay.respawnAfterStuck = _respawnAfterStuck;
		removeAIAfterDelay.respawnDistance = _respawnDistance;
		removeAIAfterDelay.mind = aIMind;
		return aIMind;
	}

	public void NotifyMindCreated(AIMind _aiMind)
	{
		// The command gets the mind's aiIndex through the constructor argument array and runs at
		// once.
		LoseTargetCommand command = this.Locator.Create<LoseTargetCommand>(new object[]
		{
			_aiMind.aiIndex
		});
		command.Execute();
	}

	public void RegisterMind(AIMind _aiMind)
	{
		this.m_minds.Add(_aiMind);
	}

	public void UnregisterMind(AIMind _aiMind)
	{
		// A mind that was never registered is ignored, and no removal command runs for it.
		if (this.m_minds.Contains(_aiMind))
		{
			this.m_minds.Remove(_aiMind);
			AIRemovingEngine command = this.Locator.Create<AIRemovingEngine>(new object[]
			{
				_aiMind.aiIndex
			});
			command.Execute();
		}
	}

	/// <summary>
	/// Linear scan by aiIndex over the registered minds.
	/// </summary>
	public bool HasMind(int _index)
	{
		foreach (AIMind current in this.m_minds)
		{
			if (current.aiIndex == _index)
			{
				return true;
			}
		}
		return false;
	}

	public void RegisterPathController(PathController _pathController)
	{
		this.m_pathControllers.Add(_pathController);
	}

	/// <summary>
	/// Starts from every registered controller, drops those that some mind's next node belongs to,
	/// then drops those whose size class differs from the request. Example: A is large, B and C are
	/// small, and one mind is heading to a node of B; a small request removes B as occupied and A
	/// for size, leaving C. A random node of C is returned. Null means every controller was
	/// excluded.
	/// </summary>
	public PathNode PickRandomNode(bool _isLargePath)
	{
		// Work on a copy so the removals never touch the registered list.
		List<PathController> list = new List<PathController>();
		list.AddRange(this.m_pathControllers);
		foreach (AIMind current in this.m_minds)
		{
			// Minds that are null or have no next node reserve no path.
			if (current != null && current.nextPathNode != null)
			{
				PathController pathController = current.nextPathNode.owningPath;
				if (pathController != null && list.Contains(pathController))
				{
					list.Remove(pathController);
				}
			}
		}
		foreach (PathController current2 in this.m_pathControllers)
		{
			if (_isLargePath != current2.IsLargePath && list.Contains(current2))
			{
				list.Remove(current2);
			}
		}
		if (list.Count > 0)
		{
			// Unity's integer Random.Range excludes its upper bound, so the index stays within the
			// list.
			int num = UnityEngine.Random.Range(0, list.Count);
			PathController pathController2 = list[num];
			int num2 = UnityEngine.Random.Range(0, pathController2.nodes.Length);
			return pathController2.nodes[num2];
		}
		return null;
	}

	public static bool HasAncestorMind(Transform _transform)
	{
		Transform aI = AIMindFactory.FindAncestorMind(_transform);
		return aI != null;
	}

	/// <summary>
	/// Checks the given transform first and then each parent in turn, so it returns the nearest
	/// transform carrying an AIMind, or null at the root.
	/// </summary>
	public static Transform FindAncestorMind(Transform _transform)
	{
		while (_transform != null)
		{
			if (_transform.GetComponent<AIMind>() != null)
			{
				return _transform;
			}
			_transform = _transform.parent;
		}
		return null;
	}
}
