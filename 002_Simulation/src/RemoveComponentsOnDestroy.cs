/*
 * When this object is destroyed, passes every MonoBehaviour on it and its children, inactive ones
 * included, to root.OnMonobehaviourRemoved. root must be assigned beforehand.
 */
using Svelto.Context;
using UnityEngine;

public class RemoveComponentsOnDestroy : MonoBehaviour
{
    public Svelto.Context.IUnityContext root;
    
    private void OnDestroy()
    {
        var componentsInChildren = base.gameObject.GetComponentsInChildren<MonoBehaviour>(true);
        for (var i = 0; i < componentsInChildren.Length; i++)
        {
            root.OnMonobehaviourRemoved(componentsInChildren[i]);
        }
    }
}
