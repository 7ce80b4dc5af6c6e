/*
 * Logs once on Start. When the application quits, it logs again and calls nsp on the akl object
 * passed to SetSaver, so SetSaver must run before quit.
 */
using UnityEngine;

public sealed class QuitListener : MonoBehaviour
{
    private akl saver;
	internal void SetSaver(akl newSaver)
	{
        saver = newSaver;
    }
    private akl GetSaver()
	{
        return saver;
    }
	private void Start()
	{
        Debug.Log(ResourceStrings.DecodeString(-1506136928));
    }
	private void OnApplicationQuit()
	{
        Debug.Log(ResourceStrings.DecodeString(-1506136953));
        GetSaver().nsp();
}
}
