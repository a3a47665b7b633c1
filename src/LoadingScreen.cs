using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen that starts the scene change when it is enabled.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    [SerializeField] private string scenePath;

    private void OnEnable()
    {
        SceneManager.LoadScene(scenePath);
    }
}
