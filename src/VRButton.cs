using UnityEngine;

/// <summary>
/// Base of every VR button; VRPointer calls Select once per trigger press on it.
/// </summary>
public abstract class VRButton : MonoBehaviour
{
    public abstract void Select();
}
