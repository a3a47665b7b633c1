/*
 * Keeps one persistent dictionary that maps translation keys to text in the chosen language,
 * loaded from a JSON text asset in Resources. The Instance getter finds or creates the manager.
 * Outside scenes whose name starts with start_scene, it also loads Finnish if nothing is loaded
 * yet. LoadLocalizedText builds the dictionary with per-language fallbacks. ChangeLanguge reloads
 * it and raises OnUpdateLocalizationTexts so listeners such as LocalizedText refresh.
 * GetLocalization returns the key itself when no translation exists.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LocalizationManager : MonoBehaviour
{
    #region PRIVATE FIELDS
    private Dictionary<string, string> localizedText;    
    private string currentLanguage = "fi";
    private string[] languages = { "fi", "en", "sv" };
    private static string fileName = "translations";
    private bool isReady = false;

    private static LocalizationManager instance;
    #endregion
    #region PUBLIC FIELDS
    /// <summary>
    /// Static, so components can subscribe before any manager exists; it is raised in Awake and in
    /// ChangeLanguge.
    /// </summary>
    public static UnityAction OnUpdateLocalizationTexts;
    #endregion

    #region PUBLIC GETTERS AND SETTERS
    public Dictionary<string, string> LocalizedTextDictionary
    {
        get { return localizedText; }
    }

    public static string FileName
    {
        get { return fileName; }
    }

    public string CurrentLanguage
    {
        get { return currentLanguage; }
    }

    public string[] Languages
    {
        get { return languages; }
    }

    public static LocalizationManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Find an existing instance, or create a new one if none exists
                instance = FindObjectOfType(typeof(LocalizationManager)) as LocalizationManager;
                if (!instance)
                {
                    // A manager created here has no text loaded yet; the check below loads Finnish
                    // unless the active scene is a start scene.
                    instance = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
                    DontDestroyOnLoad(instance.gameObject);
                    Debug.LogError("There needs to be one active LocalizationManager in the scene");
                }
            }
            // In start_scene scenes the dictionary stays null until a language is chosen, and
            // GetLocalization meanwhile returns keys unchanged.
            if (instance.LocalizedTextDictionary == null)
            {
                var scene = SceneManager.GetActiveScene();
                if (!scene.name.StartsWith("start_scene"))
                {
                    instance.LoadLocalizedText("fi");
                }
            }

            return instance;
        }
    }

    public bool IsReady
    {
        get { return isReady; }
        set { isReady = value; }
    }
    #endregion
    #region UNITY METHODS
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Raising the event on Awake lets texts that are already enabled refresh when a manager
        // appears.
        if (OnUpdateLocalizationTexts != null)
            OnUpdateLocalizationTexts();

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }
    #endregion
    #region PUBLIC METHODS
    public void LoadLocalizedText(string language = "fi")
    {
        // The dictionary is replaced before loading, so a missing file leaves it empty rather than
        // holding the old language, and currentLanguage stays unchanged.
        localizedText = new Dictionary<string, string>();
        TextAsset textAsset = Resources.Load("Localization/" + fileName) as TextAsset;
        if (textAsset != null)
        {
            LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(textAsset.ToString());

            for (int i = 0; i < loadedData.items.Count; i++)
            {
                string text = "";
                LocalizationItem item = loadedData.items[i];
                // The first entry for a key wins; later duplicates only produce a warning.
                if (!localizedText.ContainsKey(item.key))
                {
                    // Check the original language
                    switch (language)
                    {
                        case "fi":
                            text = item.fi;
                            if (string.IsNullOrEmpty(text))
                                text = item.en;
                            break;

                        case "en":
                            text = item.en;
                            if (string.IsNullOrEmpty(text))
                                text = item.fi;
                            break;

                        // Swedish falls back to English and then Finnish; an item with only fi
                        // text still yields that text.
                        case "sv":
                            text = item.sv;
                            if (string.IsNullOrEmpty(text))
                                text = item.en;
                            if (string.IsNullOrEmpty(text))
                                text = item.fi;
                            break;

                        // Defaults to Finnish if local language code does not match any language codes
                        default:
                            // Unknown codes read Finnish with an English fallback, yet
                            // currentLanguage below still records the unknown code.
                            text = item.fi;
                            if (string.IsNullOrEmpty(text))
                                text = item.en;
                            break;

                    }
                    localizedText.Add(item.key, text);
                }
                else
                {
                    Debug.LogWarning("Localization file contains key multiple times: " + item.key);
                }
            }

            currentLanguage = language;
        }
        else
        {
            Debug.LogError("File not present");
        }

        // isReady is set even when the file was missing.
        isReady = true;
    }

    public string GetLocalization(string key)
    {
        string result = key;
        if (this.localizedText != null)
        {
            if (localizedText.ContainsKey(key))
            {
                // Get translation by the key
                result = this.localizedText[key];
            }
        }

        return result;
    }

    public string GetLocalization(string key, params object[] args)
    {
        string result = GetLocalization(key);
        // The looked-up translation is the format string, so {0}-style placeholders in it are
        // filled from args; a key with no translation is itself formatted.
        return string.Format(result, args);
    }

    public void ChangeLanguge(string language)
    {
        LoadLocalizedText(language);

        if (OnUpdateLocalizationTexts != null)
            OnUpdateLocalizationTexts();
    }
    #endregion

}
