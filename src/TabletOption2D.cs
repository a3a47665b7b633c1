/*
 * Marks the TabletObject on the same object as ok or not ok; calls made before Start, or without
 * that component, do nothing.
 */
using UnityEngine;

public class TabletOption2D : MonoBehaviour
{
    private TabletObject tabletObject;

    void Start()
    {
        tabletObject = GetComponent<TabletObject>();
    }

    public void SetNotOk()
    {
        if(tabletObject)
            tabletObject.IsOk = false;
    }

    public void SetOk()
    {
        if (tabletObject)
            tabletObject.IsOk = true;
    }
}
