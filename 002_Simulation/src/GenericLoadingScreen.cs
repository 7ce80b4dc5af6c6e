using UnityEngine;

/// <summary>
/// A loading view: a caption shown on its label and a progress slider.
/// </summary>
public class GenericLoadingScreen : MonoBehaviour
{
    public UILabel label;
    public UISlider slider;

    public string text
    {
        get { return label != null ? label.text : null; }
        set { if (label != null) label.text = value; }
    }
}
