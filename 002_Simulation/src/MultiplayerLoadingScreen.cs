/*
 * Keeps the loading screen alive across scene loads and registers it with SceneLoader.
 * SetSceneName shows only the panel named after the scene, and hides all panels when none matches.
 */
using UnityEngine;

public sealed class MultiplayerLoadingScreen : GenericLoadingScreen
{
    public GameObject[] scenePanels;

    void Start()
    {
        transform.parent = null;
        DontDestroyOnLoad(gameObject);

        SceneLoader.loadingscreen = gameObject;
    }

    public void SetSceneName(string sceneName)
    {
        for (int i = 0; i < scenePanels.Length; ++i)
        {
            scenePanels[i].SetActive(scenePanels[i].name == sceneName);
        }
    }
}
