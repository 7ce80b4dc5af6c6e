/*
 * Hands its GameObject back to the assigned pool, with its id or -1, whenever it is disabled.
 */
using UnityEngine;

public class AutoRecycleBehaviour : MonoBehaviour
{
	GameObjectPool _pool;
	int _id = -1;

	public void SetPool(GameObjectPool pool) { SetPool(pool, -1); }

	public void SetPool(GameObjectPool pool, int poolID)
	{
		_pool = pool;
		_id = poolID;
	}

	/// <summary>
	/// SetPool must have run first, otherwise _pool is null here.
	/// </summary>
	void OnDisable()
	{
		_pool.Recycle(gameObject, _id);
	}
}
