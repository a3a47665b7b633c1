/*
 * Draws a line through whatever points it is given and replaces the line renderer's point count on
 * each call; Locomotion uses it for the teleport arc.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class TeleportLine : MonoBehaviour
{
    private LineRenderer _lineRenderer;

    private void Start()
    {
        _lineRenderer = GetComponent<LineRenderer>();
    }

    public void SetPoints(Vector3[] points)
    {
        _lineRenderer.positionCount = points.Length;
        _lineRenderer.SetPositions(points);
    }
}
