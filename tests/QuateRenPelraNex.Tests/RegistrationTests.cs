namespace QuateRenPelraNex.Tests;

/// <summary>Job 2, the registration wizard: phone, SMS code, names, e-mail and consents, skip the card.</summary>
[Collection("app")]
public sealed class RegistrationTests(AppFixture fixture)
{
    [Fact]
    public async Task New_customer_registers_and_reaches_the_main_screen()
    {
        var screen = await fixture.ToMainScreenAsync();
        Assert.Contains("MainScreen", screen);
        Assert.Contains($"(+36{fixture.Phone}) registered", fixture.ServerOutput);
    }
}
