/*
 * Chooses between the VR and 2D setups on Awake: the VR object is activated when XR is enabled or
 * the build runs as a Windows player, and the 2D object otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;


public class SelectType : MonoBehaviour {
    [SerializeField]
    private GameObject typeVR;

    [SerializeField]
    private GameObject type2d;
    private void Awake()
    {
        if (XRSettings.enabled || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            typeVR.SetActive(true);
            type2d.SetActive(false);
        }
        else
        {
            type2d.SetActive(true);
            typeVR.SetActive(false);
        }
    }
}
