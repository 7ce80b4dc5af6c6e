/*
 * On click, dispatches a BubbleSignal targeted at Login, built on this transform, carrying
 * ConfigKeys.StringKey4.
 */
using Svelto.Communication.SignalChain;
using UnityEngine;

public class LoginButton : MonoBehaviour
{
	private BubbleSignal<Login> Signal_DoLogin;

	private void Start()
	{
		this.Signal_DoLogin = new BubbleSignal<Login>(base.transform);
	}

	private void OnClick()
	{
		this.Signal_DoLogin.TargetedDispatch<string>(ConfigKeys.StringKey4);
	}
}
