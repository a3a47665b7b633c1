using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells whether a screen point lies on one of the active UI rects.
/// </summary>
public class UICheck : MonoBehaviour
{
    [SerializeField] private List<RectTransform> uiRects;

    public bool CheckPosition(Vector2 screenPosition)
    {
        foreach (RectTransform rect in uiRects)
        {
            if (!rect.gameObject.activeInHierarchy)
                continue;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPosition, null, out Vector2 local);
            if (rect.rect.Contains(local))
                return true;
        }

        return false;
    }
}
