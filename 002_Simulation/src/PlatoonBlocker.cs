/*
 * Registers itself with the platoon coordinator on Start and starts hidden; SetActive shows or
 * hides its whole object.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class PlatoonBlocker : MonoBehaviour
{
	[Inject]
	internal PlatoonCoordinator Platoons { private get; set; }

	private void Start()
	{
		this.Platoons.SetBlocker(this);
		this.SetActive(false);
	}

	public void SetActive(bool active)
	{
		base.gameObject.SetActive(active);
	}
}
