using UnityEngine;

/// <summary>
/// Holds whether the camera is focused on an object.
/// </summary>
public class CameraFocus : MonoBehaviour
{
    [SerializeField] private bool isFocused;

    public bool IsFocused { get => isFocused; set => isFocused = value; }
}
