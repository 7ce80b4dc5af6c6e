/*
 * Hides and restores avatars as one group: each registered AvatarHider plus the primary and
 * secondary objects supplied through the injected SelectionNotifier. HideAvatars records whether
 * the primary object was active so ShowAvatars can restore that state, while the secondary object
 * is always re-enabled.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Svelto.IoC;
using UnityEngine;

internal sealed class AvatarVisibilityController : InjectableBehaviour
{
	private GameObject primaryObject;

	private GameObject secondaryObject;

	/// <summary>
	/// Starts true, so calling ShowAvatars before any HideAvatars activates the primary object.
	/// </summary>
	private bool wasPrimaryActive = true;

	private SelectionNotifier avatarRegistry;

	private List<AvatarHider> avatarHiders;

	public AvatarVisibilityController()
	{
		this.SetAvatarHiders(new List<AvatarHider>());
	}

	[Inject]
	public SelectionNotifier AvatarRegistry
	{
		private get
		{
			return this.avatarRegistry;
		}
		set
		{
			this.avatarRegistry = value;
		}
	}

	public List<AvatarHider> GetAvatarHiders()
	{
		return this.avatarHiders;
	}

	private void SetAvatarHiders(List<AvatarHider> hiders)
	{
		this.avatarHiders = hiders;
	}

	/// <summary>
	/// Must run after injection has set AvatarRegistry. Until the registry calls SetAvatarObjects,
	/// both objects are null and only the hiders are affected.
	/// </summary>
	public void OnDependenciesInjected()
	{
		this.AvatarRegistry.AddSelectionHandler(new Action<GameObject, GameObject>(this.SetAvatarObjects));
	}

	public void HideAvatars()
	{
		using (List<AvatarHider>.Enumerator enumerator = this.GetAvatarHiders().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AvatarHider current = enumerator.Current;
				current.HideAvatar();
			}
		}
		if (this.primaryObject != null)
		{
			// A second HideAvatars before ShowAvatars records false here, because the object is
			// already inactive, so the later ShowAvatars leaves it hidden.
			this.wasPrimaryActive = this.primaryObject.activeSelf;
			this.primaryObject.SetActive(false);
		}
		if (this.secondaryObject != null)
		{
			this.secondaryObject.SetActive(false);
		}
	}

	public void ShowAvatars()
	{
		using (List<AvatarHider>.Enumerator enumerator = this.GetAvatarHiders().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AvatarHider current = enumerator.Current;
				current.ShowAvatar();
			}
		}
		if (this.primaryObject != null)
		{
			this.primaryObject.SetActive(this.wasPrimaryActive);
		}
		if (this.secondaryObject != null)
		{
			this.secondaryObject.SetActive(true);
		}
	}

	private void SetAvatarObjects(GameObject primary, GameObject secondary)
	{
		this.primaryObject = primary;
		this.secondaryObject = secondary;
	}
}
