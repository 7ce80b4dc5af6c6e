/*
 * On Execute, applies an impulse of size scale along the normalized direction at the hit point,
 * and does nothing if the rigidbody is null or destroyed.
 */
using UnityEngine;

public sealed class ApplyImpactForceToRigidBodyCommand : ICommand
{
	private Rigidbody _rigidBody;
	private Vector3 _direction;
	private float _force;
	private Vector3 _hitPosition;

	public ApplyImpactForceToRigidBodyCommand ( Rigidbody rigidBody, Vector3 direction, float scale, Vector3 hitPosition )
	{
		_rigidBody = rigidBody;
		_direction = direction;
		_force = scale;
		_hitPosition = hitPosition;
	}

	#region ICommand implementation
	
	public void Execute ()
	{
		if (_rigidBody != null)
		{
			// Normalizing makes scale alone set the magnitude; a zero direction yields no force.
			_rigidBody.AddForceAtPosition ( _direction.normalized * _force, _hitPosition, ForceMode.Impulse);
		}
	}
	#endregion
}
