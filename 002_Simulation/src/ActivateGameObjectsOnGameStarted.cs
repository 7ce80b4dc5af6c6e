/*
 * Activates every configured GameObject once the game has started: at once in Start if the
 * injected state service says it already has, otherwise from its OnGameStarted event.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class ActivateGameObjectsOnGameStarted : MonoBehaviour
{
    public GameObject[] gameObjects;

    [Inject]
    internal GameStateService2 GameState { private get; set; }

    public void Start()
    {
        if (GameState.IsGameStarted())
        {
            ActivateGameObjects();
        }
        else
        {
            GameState.OnGameStarted += ActivateGameObjects;
        }
    }

    private void ActivateGameObjects()
    {
        foreach (GameObject go in gameObjects)
        {
            go.SetActive(true);
        }
    }
}
