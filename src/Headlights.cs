/*
 * Mirrors LightSystem power onto a lights object and the material's _isLit value each frame,
 * unless IsFine is false, which keeps both off whatever the power state.
 */
using UnityEngine;

public class Headlights : MonoBehaviour
{
    private LightSystem lightSystem;
    [SerializeField] private GameObject lights;
    [SerializeField] private MeshRenderer mr;
    private Material mat;
    private bool isFine = true;

    public bool IsFine { get => isFine; set => isFine = value; }

    private void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();

        // Renderer.material gives this renderer its own material instance, so setting _isLit
        // affects only this renderer.
        mat = mr.material;
    }
    void Update()
    {
        if (isFine)
        {
            lights.SetActive(lightSystem.PowerOn);

            mat.SetInt("_isLit", lightSystem.PowerOn ? 1 : 0);
        }
        else
        {
            lights.SetActive(false);

            mat.SetInt("_isLit", 0);
        }
    }
}
