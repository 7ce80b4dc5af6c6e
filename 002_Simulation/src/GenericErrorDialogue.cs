using UnityEngine;

/// <summary>
/// The error dialogue's view: Open shows the given error, Close hides it.
/// </summary>
public class GenericErrorDialogue : MonoBehaviour
{
    public bool isOpen { get; private set; }

    public void Open(GenericErrorData error)
    {
        isOpen = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        isOpen = false;
        gameObject.SetActive(false);
    }
}
