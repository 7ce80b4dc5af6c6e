/*
 * Lazily creates one SceneRoot and a helper GameObject used as a shared parent transform, placed
 * under the scene's UnityContext when one exists. GetRoot builds the helper on first use, and
 * ClearRoot drops the cached one so that GetRoot builds it again.
 */
using UnityEngine;
internal sealed class SceneRoot
{
    public SceneRoot()
    { }
    public static SceneRoot GetInstance()
    {
        if (_instance == null)
            _instance = new SceneRoot();
        return _instance;
    }
    public Transform GetRoot()
    {
        if (_helperGO == null)
        {
            _helperGO = GameObject.Find(ResourceStrings.DecodeString(-1506146107));

            // An object already in the scene under that name is destroyed before a new one is
            // made; Destroy is deferred to the end of the frame, and DestroyImmediate is used
            // outside play mode, where Destroy is not allowed.
            if (_helperGO != null)
            {
                if (Application.isPlaying)
                    UnityEngine.Object.Destroy(_helperGO);
                else
                    UnityEngine.Object.DestroyImmediate(_helperGO);
            }
            _helperGO = new GameObject(ResourceStrings.DecodeString(-1506146107));
            var UnityContext = UnityEngine.Object.FindObjectOfType(typeof(UnityContext)) as UnityContext;
            if (UnityContext != null)
                _helperGO.transform.parent = UnityContext.transform;
        }
        return _helperGO.transform;
    }
    public void ClearRoot()
    {
        _helperGO = null;
        Transform transform = GetRoot().transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (Application.isPlaying)
                GameObject.Destroy(transform.GetChild(i).gameObject);
            else
                GameObject.DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
    private GameObject _helperGO;
    private static SceneRoot _instance;
}
