/*
 * Draws debug textures through Unity's immediate-mode GUI as a grid of 64-pixel tiles.
 * TextureDebugger is a lazily created singleton that owns a TextureDebuggerBehaviour on a
 * dedicated GameObject and forwards AddTexture and Clear to it. The behaviour holds the list and
 * redraws all of it on every OnGUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

sealed public class TextureDebugger
{
    //---------------------------------------------------------------------
	// Constructors
	//---------------------------------------------------------------------

    public TextureDebugger()
    {
        // Any object already carrying this name is destroyed first, so the new behaviour replaces
        // the old overlay instead of drawing beside it.
        GameObject go = GameObject.Find("TexDebugGameObj");

        if (go != null)
        {
            GameObject.Destroy(go);
        }

        go = new GameObject("TexDebugGameObj");
        _meBehaviour = go.AddComponent<TextureDebuggerBehaviour>();
    }

    //---------------------------------------------------------------------
	// Public API methods
	//---------------------------------------------------------------------
   
    public static TextureDebugger Instance
    {
        get
        {
            // Created on first access, and again once its overlay object has been destroyed.
            if (_me == null || _me._meBehaviour == null)
            {
                _me = new TextureDebugger();
            }
            return _me;
        }
    }

    public void AddTexture(Texture2D texture)
    {
        _meBehaviour.AddTexture(texture);
    }

    public void Clear()
    {
        _meBehaviour.Clear();
    }

    //---------------------------------------------------------------------
	// Private Fields
	//---------------------------------------------------------------------

    private TextureDebuggerBehaviour _meBehaviour;
    private static TextureDebugger _me;
}

sealed public class TextureDebuggerBehaviour : MonoBehaviour
{
    //---------------------------------------------------------------------
	// Public API methods
	//---------------------------------------------------------------------

    public void AddTexture(Texture2D texture)
    {
        textures.Add(texture);
    }

    public void Clear()
    {
        textures.Clear();
    }

    //---------------------------------------------------------------------
	// MonoBehaviour callbacks
	//---------------------------------------------------------------------

    private void OnGUI()
    {
        if (textures.Count > 0)
        {
            for (int i = 0; i < textures.Count; i++)
            {
                // Tiles fill rows left to right, with Screen.width / 64 tiles per row using
                // integer division. Example: at 1280 pixels wide there are 20 tiles per row, so
                // texture 25 is drawn at (320, 64).
                GUI.DrawTexture(new Rect((i % (Screen.width / 64)) * 64, (i / (Screen.width / 64)) * 64, 64,
                                         64), textures[i], ScaleMode.ScaleToFit, true);
            }
        }
    }

    //---------------------------------------------------------------------
	// MonoBehaviour fields
	//---------------------------------------------------------------------

   public List<Texture2D> textures = new List<Texture2D>(); 
}
