/*
 * Samples a quadratic Bezier curve with control points p1, p2 and p3, returning points in order
 * from p1 to p3.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierCurve : MonoBehaviour {

    public static List<Vector3> GenerateCurve(Vector3 p1, Vector3 p2, Vector3 p3, float seqments)
    { 
        List<Vector3> points = new List<Vector3>();

        // The float bound includes both ends, so seqments 4 gives 5 points.
        for (int i = 0; i <= seqments; i++) {
            Vector3 t1 = Vector3.Lerp(p1, p2, i / seqments);
            Vector3 t2 = Vector3.Lerp(p2, p3, i / seqments);

            // Lerping the two lerps gives the curve point; at i/seqments 0.5 it is (p1 + 2·p2 +
            // p3) / 4.
            Vector3 v = Vector3.Lerp(t1, t2, i / seqments);

            points.Add(v);
        }

        return points;
    }
}
