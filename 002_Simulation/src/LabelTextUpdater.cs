/*
 * Coroutine that fills a label with a machine's display name. It waits frame by frame until
 * CubeRegistry recognises the object and the ProfanityFilter is loaded. Then it resolves the
 * object's id and name and censors the name unless epn holds for that id.
 */
using System.Collections;
using Svelto.IoC;
using UnityEngine;

sealed class LabelTextUpdater : CoroutineBase
{
    [Inject]
    internal GameStateService CubeRegistry { private get; set; }

    [Inject]
    internal ProfanityFilter Localizer { private get; set; }

    public IEnumerator __n13b5193a16dbb2d18594edde(GameObject targetObject, UILabel label)
    {
        // Each yield null resumes on the next frame; the label stays unchanged until both waits
        // finish.
        while (!CubeRegistry.ept(targetObject))
            yield return null;

        while (!Localizer.IsLoaded())
            yield return null;

        int cubeId = CubeRegistry.epz(targetObject);
        string rawName = CubeRegistry.epy(cubeId);
        string displayName = MachineCatalog.GetDisplayName(rawName);

        if (!CubeRegistry.epn(cubeId))
            displayName = Localizer.Censor(displayName);

        label.text = displayName;
    }
}
