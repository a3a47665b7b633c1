using Xunit;

public class LocalizationTests : SceneTest
{
    [Fact]
    public void LoadsEachLanguageWithItsFallbacksAndFormats()
    {
        Load("MainMenu");
        LocalizationManager manager = LocalizationManager.Instance;
        // The menu opens in Finnish; a key with no entry comes back as itself, and extra arguments
        // fill the format.
        Assert.Equal(("fi", "Oikein"), (manager.CurrentLanguage, manager.GetLocalization("_correct")));
        Assert.Equal("_missing", manager.GetLocalization("_missing"));
        Assert.Equal("Oikein 3/4", manager.GetLocalization("{0} {1}/{2}", "Oikein", 3, 4));

        manager.ChangeLanguge("en");
        Assert.Equal(("Correct", "°C"), (manager.GetLocalization("_correct"), manager.GetLocalization("_temperatureUnit")));

        manager.ChangeLanguge("sv");
        Assert.Equal(("Rätt", "°C"), (manager.GetLocalization("_correct"), manager.GetLocalization("_temperatureUnit")));

        // A request for "de" leaves the Finnish text in place.
        manager.ChangeLanguge("de");
        Assert.Equal("Oikein", manager.GetLocalization("_correct"));
    }

    [Fact]
    public void LabelFollowsLanguageWithItsCaseTransform()
    {
        Load("MainMenu");
        // Transforms are set before the switch, so the English labels show them applied on the
        // change.
        Get<LocalizedText>("CreditsButtonLabel").TransformType = TextTransformType.Uppercase;
        Get<LocalizedText>("HaulTruckButtonLabel").TransformType = TextTransformType.Lowercase;
        Assert.Equal("Kieli", Text("LanguageButtonLabel"));

        LocalizationManager.Instance.ChangeLanguge("en");
        Assert.Equal(("CREDITS", "haul truck", "Language"), (Text("CreditsButtonLabel"), Text("HaulTruckButtonLabel"), Text("LanguageButtonLabel")));
    }
}
