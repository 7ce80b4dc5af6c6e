/*
 * Holds the scene's level root objects, which are searched by name when a level is activated.
 */
using UnityEngine;

public class LevelSelectionServerBehaviour : MonoBehaviour
{
	public GameObject[] levelRoots;
}
