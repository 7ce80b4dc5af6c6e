/*
 * Clicking sends ConfigKeys.StringKey5 through a bubbling signal aimed at a Login component up the
 * hierarchy; OnClick before Start finds no signal and throws.
 */
using Svelto.Communication.SignalChain;
using UnityEngine;

public class ForgotPassword : MonoBehaviour
{
	private BubbleSignal<Login> signal;

	private void Start()
	{
		this.signal = new BubbleSignal<Login>(base.transform);
	}

	private void OnClick()
	{
		this.signal.TargetedDispatch<string>(ConfigKeys.StringKey5);
	}
}
