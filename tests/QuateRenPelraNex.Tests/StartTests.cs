namespace QuateRenPelraNex.Tests;

/// <summary>Job 1, start-up: the loading screen's steps against the server end on the right screen.</summary>
[Collection("app")]
public sealed class StartTests(AppFixture fixture)
{
    [Fact]
    public void Fresh_device_ends_on_the_registration_screen()
    {
        Assert.Contains("RegistrationView", fixture.FirstScreen);
    }
}
