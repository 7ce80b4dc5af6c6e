/*
 * Loads the scene named by the inspector-set levelName whenever LoadLevel is called.
 */
using UnityEngine;

[AddComponentMenu("Network/Utilities/NetworkLoadLevel")]
public sealed class NetworkLoadLevel : MonoBehaviour
{
	
	public string levelName = "";

	public void LoadLevel()
	{
		Application.LoadLevel(levelName);
	}
}
