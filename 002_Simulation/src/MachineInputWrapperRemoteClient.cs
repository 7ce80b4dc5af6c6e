/*
 * Stores one remote player's machine controls behind IMachineControl. Values are written from
 * outside and read back unchanged, with no smoothing, range checks or defaults beyond zero and
 * false.
 */
using System.Security;
using UnityEngine;

public sealed class MachineInputWrapperRemoteClient : MonoBehaviour, IMachineControl
{
	private float clientHA;

	private float clientFA;

	private bool clientMU;

	private bool clientMD;

	private float clientMX;

	private float clientMY;

	private float clientF1;

	private float clientF2;

	private bool clientAR;

	private bool clientLIGHT;

	/// <summary>
	/// Axis and fire floats keep whatever is written, so any clamping must happen in the writer.
	/// </summary>
	public float horizontalAxis
	{
		get
		{
			return this.clientHA;
		}
		set
		{
			this.clientHA = value;
		}
	}

	public float forwardAxis
	{
		get
		{
			return this.clientFA;
		}
		set
		{
			this.clientFA = value;
		}
	}

	public bool moveUpwards
	{
		get
		{
			return this.clientMU;
		}
		set
		{
			this.clientMU = value;
		}
	}

	public bool moveDown
	{
		get
		{
			return this.clientMD;
		}
		set
		{
			this.clientMD = value;
		}
	}

	public float mouseX
	{
		get
		{
			return this.clientMX;
		}
		set
		{
			this.clientMX = value;
		}
	}

	public float mouseY
	{
		get
		{
			return this.clientMY;
		}
		set
		{
			this.clientMY = value;
		}
	}

	public float fire1
	{
		get
		{
			return this.clientF1;
		}
		set
		{
			this.clientF1 = value;
		}
	}

	public float fire2
	{
		get
		{
			return this.clientF2;
		}
		set
		{
			this.clientF2 = value;
		}
	}

	/// <summary>
	/// Booleans hold the last written state until overwritten; nothing here resets them between
	/// reads.
	/// </summary>
	public bool pulseAR
	{
		get
		{
			return this.clientAR;
		}
		set
		{
			this.clientAR = value;
		}
	}

	public bool toggleLight
	{
		get
		{
			return this.clientLIGHT;
		}
		set
		{
			this.clientLIGHT = value;
		}
	}
}
