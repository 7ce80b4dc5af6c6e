/*
 * Each frame, clamps scrollAmount to the 0 to 1 range and uses it both to shrink and shift this
 * object along its local z axis and to crop and offset the main texture of every child renderer
 * horizontally.
 */
using UnityEngine;

sealed public class TextureScroller : MonoBehaviour
{
    //---------------------------------------------------------------------
	// MonoBehaviour fields
	//---------------------------------------------------------------------

    public float scrollAmount;

    //---------------------------------------------------------------------
	// MonoBehaviour callbacks
	//---------------------------------------------------------------------

    void Start()
    {
        _tr = transform;
        // Renderers are collected once here, so renderers added later are not scrolled.
        _pl = GetComponentsInChildren<Renderer> ();
    }

    void Update()
    {
        if (_pl != null)
        {
            // Example: scrollAmount 0.25 gives a z scale of 0.75, a z position of 0.25, a texture
            // offset of 0.25 and a texture x scale of 0.75.
            scrollAmount = Mathf.Clamp01(scrollAmount);
            _tr.localScale = new Vector3(1.0f, 1.0f, 1.0f - scrollAmount);
            _tr.localPosition = new Vector3(0.0f, 0.0f, scrollAmount);
            
            foreach (Renderer p in _pl)
            {
                if (p.material != null) 
                {
                    // Renderer.material gives each renderer its own material instance, so the
                    // shared material asset is not changed.
                    Material curr = p.material;
                    curr.mainTextureOffset = new Vector2 (scrollAmount,0);
                    curr.mainTextureScale = new Vector2 (1.0f - scrollAmount,1);
                }
            }
        }
    }

    //---------------------------------------------------------------------
	// Private Fields
	//---------------------------------------------------------------------

    Renderer[] _pl;
    Transform _tr;
}
