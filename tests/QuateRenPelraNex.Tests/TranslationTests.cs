/*
 * Reads texts through the app's registered TranslationManager on the UI thread. It checks lookup
 * by key, by explicit culture, with variable replacement and for an unknown key.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRenPelraNex.Tests;

/// <summary>The text lookup every screen rests on (TranslationManager as the app registers it).</summary>
[Collection("app")]
public sealed class TranslationTests(AppFixture fixture)
{
    [Fact]
    public async Task Texts_come_from_both_resources_with_the_neutral_fallback_and_replaced_variables()
    {
        var (culture, app, common, replaced, english, unknown) = await fixture.App.RunOnUi(() =>
        {
            var t = TranslationManager.InstanceInIOCContainer;
            return (t.GetCurrentLanguageString(),
                t.GetTranslationByKeyForCurrentCulture("OrderTrackerViewModelDelayBody"),
                t.GetTranslationByKeyForCurrentCulture("CallAction_Initiate"),
                t.GetTranslationWithReplacedVariablesForCurrentCulture("OrderTrackerViewModelDelayBody", [new("$minutes$", "7")]),
                t.GetTranslationByKeyForCulture("OrderTrackerViewModelDelayBody", "en-US"),
                t.GetTranslationByKeyForCurrentCulture("NoSuchKey"));
        });

        // The current culture is hu-HU, yet the key returns the same English text as an explicit
        // en-US lookup.
        Assert.Equal("hu-HU", culture);
        Assert.Equal("Your driver will be $minutes$ minutes late. Do you accept the delay?", app);
        Assert.Equal(app, english);
        // A key from the common resource must resolve to real text, neither blank nor the key
        // itself.
        Assert.False(string.IsNullOrWhiteSpace(common));
        Assert.NotEqual("CallAction_Initiate", common);
        // $minutes$ is replaced by 7, and an unknown key comes back unchanged.
        Assert.Equal("Your driver will be 7 minutes late. Do you accept the delay?", replaced);
        Assert.Equal("NoSuchKey", unknown);
    }
}
