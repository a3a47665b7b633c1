/*
 * Fades a colored quad over the view as the object nears any collider it overlaps as a trigger.
 * Start builds the quad and its transparent material. The trigger callbacks keep a list of
 * touching colliders, and Update turns the distance to the nearest collider's bounds into a target
 * alpha that the shown alpha eases toward.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisionBlock : MonoBehaviour
{
    List<Collider> colliders = new List<Collider>();

    public Color fadeColor;

    MeshRenderer fadeRenderer;
    MeshFilter fadeMesh;
    Material fadeMaterial;

    float alpha = 0;
    float targetAlpha = 0;

    void Start()
    {
        fadeMaterial = new Material(Shader.Find("Oculus/Unlit Transparent Color"));

        fadeMesh = gameObject.AddComponent<MeshFilter>();
        fadeRenderer = gameObject.AddComponent<MeshRenderer>();

        var mesh = new Mesh();
        mesh.name = "visionblock";
        fadeMesh.mesh = mesh;

        // The 4 by 4 quad sits 1 unit ahead along local z; its winding and normals face back
        // toward the object's origin.
        var v = new Vector3[4];
        var width = 2f;
        var height = 2f;
        var distance = 1f;
        v[0] = new Vector3(-width, -height, distance);
        v[1] = new Vector3(width, -height, distance);
        v[2] = new Vector3(-width, height, distance);
        v[3] = new Vector3(width, height, distance);
        mesh.vertices = v;

        var tris = new int[6];
        tris[0] = 0;
        tris[1] = 2;
        tris[2] = 1;
        tris[3] = 2;
        tris[4] = 3;
        tris[5] = 1;
        mesh.triangles = tris;

        var n = new Vector3[4];
        n[0] = -Vector3.forward;
        n[1] = -Vector3.forward;
        n[2] = -Vector3.forward;
        n[3] = -Vector3.forward;
        mesh.normals = n;

        var uv = new Vector2[4];
        uv[0] = new Vector2(0, 0);
        uv[1] = new Vector2(1, 0);
        uv[2] = new Vector2(0, 1);
        uv[3] = new Vector2(1, 1);
        mesh.uv = uv;

        SetMaterialAlpha(0);
    }

    public int renderQueue = 5000;
    
    void Update()
    {
        // Update the target alpha based on the closest collider
        if(colliders.Count > 0)
        {
            float distanceToClosest = Vector3.Distance(transform.position, colliders[0].ClosestPointOnBounds(transform.position));

            for (int i = 0; i < colliders.Count; i++)
            {
                float distance = Vector3.Distance(transform.position, colliders[i].ClosestPointOnBounds(transform.position));

                if (distance < distanceToClosest)
                    distanceToClosest = distance;
            }

            // Mathf.Lerp clamps its factor, so alpha is 1.25 when touching the bounds, 0.75 at
            // 0.05 units, and 0 from 0.125 units out.
            targetAlpha = Mathf.Lerp(1.25f, 0f, distanceToClosest * 8);
        }

        // Update actual alpha
        alpha = Mathf.Lerp(alpha, targetAlpha, 0.25f);
        SetMaterialAlpha(alpha);
    }

    public void SetMaterialAlpha(float alpha)
    {
        var color = fadeColor;
        color.a = alpha;
        fadeMaterial.color = color;
        // 5000 is the highest render queue Unity allows, so the quad draws after everything else;
        // it is set again on every call.
        fadeMaterial.renderQueue = renderQueue;
        fadeRenderer.material = fadeMaterial;
    }

    void OnTriggerEnter(Collider other)
    {
        colliders.Add(other);
    }

    void OnTriggerExit(Collider other)
    {
        colliders.Remove(other);
        // If colliders remain, the next Update recomputes the target, so this zero only holds once
        // the list is empty.
        targetAlpha = 0;
    }
}
