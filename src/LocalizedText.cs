/*
 * Puts the translation of its key into the Text component on the same GameObject, applying an
 * optional case transform. It sets the text on Start and, while enabled, again whenever
 * LocalizationManager raises OnUpdateLocalizationTexts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour {
    [SerializeField]
    private string key = "";
    [SerializeField]
    private TextTransformType transformType;

    public string Key
    {
        get { return  key; }
        set { key = value; }
    }

    public TextTransformType TransformType
    {
        get { return transformType; }
        set { transformType = value; }
    }

    void Start () {

        SetText();
    }

    void OnEnable()
    {
        LocalizationManager.OnUpdateLocalizationTexts += SetText;
    }

    void OnDisable()
    {
        LocalizationManager.OnUpdateLocalizationTexts -= SetText;
    }

    public string Localization
    {
        get
        {
            string res = "";
            // An empty key skips the lookup, and SetText then leaves the Text untouched because
            // the result is empty.
            if (key != "")
                res = LocalizationManager.Instance.GetLocalization(key);

            if (res != "")
            {
                switch (transformType)
                {
                    // Make the full string letters uppercase
                    case TextTransformType.Uppercase:
                        res = res.ToUpper();
                        break;

                    // Make the full string letters lowercase
                    case TextTransformType.Lowercase:
                        res = res.ToLower();
                        break;

                    // Make the first letter of the string uppercase.
                    // For example 'ice cream' will be changed to 'Ice cream'
                    case TextTransformType.Capitalize:
                        // Only the first character changes and the rest keep their case, so 'ice
                        // CREAM' becomes 'Ice CREAM'.
                        res = res.Substring(0, 1).ToUpper() + res.Substring(1);
                        break;
                }
            }

            return res;
        }
    }

    public void SetText()
    {
        string result = Localization;

        // A key with no translation is still shown, as the key itself, because GetLocalization
        // returns the key.
        if (result != "") {
            this.GetComponent<Text>().text = result;
        }
    }
}
