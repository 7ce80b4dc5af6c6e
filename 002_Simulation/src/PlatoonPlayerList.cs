/*
 * Builds the platoon player rows by cloning a hidden template through the injected factory and
 * lays them out in a line. After injection the coordinator is given this list and fills it through
 * ClearPlayerList and AddPlayer.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

public sealed class PlatoonPlayerList : MonoBehaviour, InjectableBehaviour
{
	[Inject]
	internal GameObjectFactory PlayerItemFactory { private get; set; }

	[Inject]
	internal PlatoonCoordinator Platoons { private get; set; }

	public void Start()
	{
		this.playerListElement.gameObject.SetActive(false);
	}

	public void OnDependenciesInjected()
	{
		this.Platoons.SetPlayerList(this);
	}

	internal void ClearPlayerList()
	{
		foreach (PlatoonPlayerListItem platoonPlayerListItem in this._playerElements)
		{
			// Destroy takes effect at the end of the frame; clearing the list restarts row
			// placement at startPos.
			UnityEngine.Object.Destroy(platoonPlayerListItem.gameObject);
		}
		this._playerElements.Clear();
	}

	internal void AddPlayer(string userName, Platoon.Status status, Dictionary<string, string> buttonPropertyMap, Action<string, string> onButtonAction)
	{
		GameObject gameObject = this.PlayerItemFactory.Build(this.playerListElement.gameObject);
		gameObject.transform.parent = this.playerListElement.transform.parent;
		gameObject.transform.localScale = Vector3.one;
		// Row n sits at startPos + n*offset; with offset (0,-40,0), the third row (n = 2) sits 80
		// units below the first.
		gameObject.transform.localPosition = this.startPos + (float)this._playerElements.Count * this.offset;
		gameObject.SetActive(true);
		PlatoonPlayerListItem component = gameObject.GetComponent<PlatoonPlayerListItem>();
		component.init(userName, status, buttonPropertyMap, onButtonAction);
		this._playerElements.Add(component);
	}

	public PlatoonPlayerListItem playerListElement;

	public Vector3 startPos;

	public Vector3 offset;

	private List<PlatoonPlayerListItem> _playerElements = new List<PlatoonPlayerListItem>();
}
