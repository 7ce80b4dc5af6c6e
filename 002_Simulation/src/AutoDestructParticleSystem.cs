/*
 * Deactivates its GameObject once the particle system, after having been seen playing or alive,
 * has stopped and has no live particles, children included.
 */
using UnityEngine;

public sealed class AutoDestructParticleSystem : MonoBehaviour
{
	private bool alive = false;

	private ParticleSystem ps;

	void Start()
	{
		ps = particleSystem;
	}

	void LateUpdate()
	{
		if (ps != null)
		{
			bool aliveCheck = ps.isPlaying;

			aliveCheck |= ps.IsAlive(true);

			// The alive latch means a system never seen running is not deactivated.
			if (aliveCheck && !alive)
			{
				alive = true;
			}
			else if (!aliveCheck && alive)
			{
				alive = false;
				gameObject.SetActive(false);
			}
		}
	}
}
