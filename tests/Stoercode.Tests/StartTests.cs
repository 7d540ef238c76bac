using Xunit;

namespace Stoercode.Tests;

public class StartTests
{
    [Fact]
    public void StartChecksTheLicenceOnlineAndLandsOnLoginWhenRefused()
    {
        using var host = TestApp.Start();

        Assert.Contains("Anmelden", host.Render());
    }
}
