/// <summary>
/// Calls Reset on the NetworkConnectionManager instance when Unity reports that the application is
/// quitting.
/// </summary>
internal sealed class ApplicationQuitHandler : UnityEngine.MonoBehaviour
    {
        public ApplicationQuitHandler() { }

        private void OnApplicationQuit()
        {
            NetworkConnectionManager.GetInstance().Reset();
        }
    }
