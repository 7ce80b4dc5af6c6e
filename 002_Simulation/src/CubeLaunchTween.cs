/*
 * Animates a newly placed cube flying in from a world launch point. It starts offset by the
 * start-to-end vector at 30% scale, then over .3 s slides to its rest pose while unrolling a spin
 * and growing to full size. At the end it restores that pose exactly and removes itself.
 */
using UnityEngine;

public sealed class CubeLaunchTween : MonoBehaviour 
{
    Quaternion startRotation;

    Vector3 startPosition;
    Vector3 startScale;
    float _elapsedTime;
    float parentScale;

    Vector3 _worldStartPosition;
    Vector3 _worldEndPosition;

    public Vector3 WorldStartPosition { set { _worldStartPosition = value; } private get { return _worldStartPosition; } }
    public Vector3 WorldEndPosition { set { _worldEndPosition = value; } private get { return _worldEndPosition; } }

    const float duration = .3f;

	void Start () 
    {
        _elapsedTime = 0;
        startRotation = transform.localRotation;
	}

    /// <summary>
    /// Captures the rest pose that Update returns to, so WorldStartPosition and WorldEndPosition
    /// must be set and this must be called before the first Update.
    /// </summary>
    public void InitialUpdate()
    {
        // Only the x component is read, so the parent is treated as uniformly scaled.
        parentScale = transform.parent.localScale.x;
        startScale = transform.localScale;
        startPosition = transform.localPosition; 
        Vector3 diff = WorldStartPosition - WorldEndPosition;
        Vector3 newTransform = transform.parent.InverseTransformDirection(diff);
        transform.localPosition = startPosition + (newTransform / parentScale);
        transform.localScale = startScale * .3f; 
    }

	void Update () 
    {
        _elapsedTime+= Time.deltaTime;
        if (_elapsedTime > duration)
        {
            transform.localPosition = startPosition;
            transform.localScale = startScale;
            transform.localRotation = startRotation;
            CubeLaunchTween thisScript = gameObject.GetComponent<CubeLaunchTween>();
            Destroy(thisScript);
        }
        else
        {
            float elapsedFraction = _elapsedTime/duration;

            float amount = 1f - elapsedFraction;

            Vector3 diff = (WorldStartPosition - WorldEndPosition) * amount;

            Vector3 newTransform = transform.parent.InverseTransformDirection(diff);

            transform.localPosition = startPosition + (newTransform / parentScale);

            // At .15 s, for example, the fraction .5 gives an amount of .5: the offset halves, the
            // x rotation is 135 degrees and the scale is 65%.
            float rot = amount * 270;

            transform.localEulerAngles = new Vector3(rot, 0, 0);

            transform.localScale = startScale * (.3f + ( elapsedFraction * .7f));
        }
	}
}
