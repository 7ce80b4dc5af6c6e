/*
 * Turns this object toward the chosen perspective camera every frame, with an optional 180° turn
 * and yaw-only locking.
 */
using System.Security;
using UnityEngine;

public sealed class LookAtCamera : MonoBehaviour
{
	private Transform mainCam;

	private Transform mySelf;

	public bool lockY;

	public bool flipAroundYAxis = true;

	/// <summary>
	/// Takes the first non-orthographic camera, then any later one with greater depth; for depths
	/// 5, 2, 7 the depth-7 camera wins.
	/// </summary>
	private void Start()
	{
		float num = 0f;
		Camera[] allCameras = Camera.allCameras;
		for (int i = 0; i < allCameras.Length; i++)
		{
			Camera camera = allCameras[i];
			if (!camera.isOrthoGraphic && (this.mainCam == null || camera.depth > num))
			{
				this.mainCam = camera.transform;
				num = camera.depth;
			}
		}
		this.mySelf = base.transform;
	}

	private void Update()
	{
		this.mySelf.LookAt(this.mainCam.position, Vector3.up);
		if (this.flipAroundYAxis)
		{
			// Multiplying on the right rotates about local Y, so the object faces directly away
			// from the camera.
			this.mySelf.rotation = this.mySelf.rotation * Quaternion.Euler(0f, 180f, 0f);
		}
		if (this.lockY)
		{
			// Keeps only the yaw, so the object stays upright.
			this.mySelf.rotation = Quaternion.Euler(0f, this.mySelf.rotation.eulerAngles.y, 0f);
		}
	}
}
