/*
 * Feeds each frame's movement axes, jump and crouch from the input wrapper into the motor.
 * Movement is capped at length 1.
 */
using UnityEngine;

[AddComponentMenu("Character/FPS Input Controller"), RequireComponent(typeof(CharacterInputWrapper))]
public sealed class FPSInputControllerEx : MonoBehaviour
{
	private CharacterInputWrapper _input;

	private CharacterMotorEx _motor;

	private void Awake()
	{
		this._input = base.GetComponent<CharacterInputWrapper>();
		this._motor = base.GetComponent<CharacterMotorEx>();
	}

	private void Update()
	{
		Vector3 vector = new Vector3(this._input.horizontalAxis, 0f, this._input.verticalAxis);
		// Example: axes (1, 1) give length 1.414, normalize to (0.707, 0.707) and are scaled by
		// min(1, 1.414) = 1, so diagonal moves are no faster. Axes (0.5, 0) keep length 0.5.
		if (vector != Vector3.zero)
		{
			float magnitude = vector.magnitude;
			vector /= magnitude;
			magnitude = Mathf.Min(1f, magnitude);
			vector *= magnitude;
		}
		this._motor.InputMoveDirection = vector;
		this._motor.InputJump = this._input.jump;
		this._motor.InputCrouch = this._input.crouch;
	}
}
