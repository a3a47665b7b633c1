using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : SceneTest
{
    [Fact]
    public void LoadsEachLanguageWithItsFallbacks()
    {
        LocalizationManager manager = LocalizationManager.Instance;
        Assert.Equal("fi", manager.CurrentLanguage);
        Assert.Equal("Oikein", manager.GetLocalization("_correct"));

        manager.ChangeLanguge("en");
        Assert.Equal("Correct", manager.GetLocalization("_correct"));
        Assert.Equal("°C", manager.GetLocalization("_temperatureUnit"));

        manager.ChangeLanguge("sv");
        Assert.Equal("Rätt", manager.GetLocalization("_correct"));
        Assert.Equal("°C", manager.GetLocalization("_temperatureUnit"));

        manager.ChangeLanguge("de");
        Assert.Equal("Oikein", manager.GetLocalization("_correct"));
    }

    [Fact]
    public void MissingKeyGivesItselfAndArgumentsAreFormatted()
    {
        Assert.Equal("_missing", LocalizationManager.Instance.GetLocalization("_missing"));
        Assert.Equal("Oikein 3/4", LocalizationManager.Instance.GetLocalization("{0} {1}/{2}", "Oikein", 3, 4));
    }

    [Fact]
    public void LabelFollowsLanguageWithItsCaseTransform()
    {
        Text Label(string key, TextTransformType type)
        {
            var go = new GameObject(key, typeof(RectTransform));
            Text text = go.AddComponent<Text>();
            text.text = "editor";
            LocalizedText label = go.AddComponent<LocalizedText>();
            label.Key = key;
            label.TransformType = type;
            return text;
        }
        Text upper = Label("_correct", TextTransformType.Uppercase), lower = Label("_haulTruck", TextTransformType.Lowercase);
        Text capital = Label("word", TextTransformType.Capitalize), empty = Label("", TextTransformType.None);
        Host.Step();
        Assert.Equal(("OIKEIN", "kaivosauto", "Word", "editor"), (upper.text, lower.text, capital.text, empty.text));

        LocalizationManager.Instance.ChangeLanguge("en");
        Assert.Equal(("CORRECT", "haul truck"), (upper.text, lower.text));
    }
}
