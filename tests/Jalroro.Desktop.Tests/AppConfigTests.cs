/*
 * Verifies that the loaded configuration maps Local to the localhost URL and that its default
 * environment exists in that map.
 */
using Xunit;

namespace Jalroro.Desktop.Tests;

public class AppConfigTests
{
    [Fact]
    public void LoadReadsShippedEnvironmentsAndDefaultIsOneOfThem()
    {
        var config = AppConfig.Load();

        Assert.Equal("http://localhost:5000/", config.Environments["Local"]);
        // Fails if the default names an environment key absent from the map.
        Assert.True(config.Environments.ContainsKey(config.DefaultEnvironment));
    }
}
