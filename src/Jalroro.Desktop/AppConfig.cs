/*
 * Reads appsettings.json from the application's base directory into a map of environment names to
 * URLs and a default environment name, matching property names case-insensitively.
 */
using System.IO;
using System.Text.Json;

namespace Jalroro.Desktop;

public sealed class AppConfig
{
    public Dictionary<string, string> Environments { get; set; } = new();
    public string DefaultEnvironment { get; set; } = "Production";

    public static AppConfig Load()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
        var json = File.ReadAllText(path);
        // A JSON null becomes an empty config, but a missing file or malformed JSON throws.
        return JsonSerializer.Deserialize<AppConfig>(json, new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        }) ?? new AppConfig();
    }
}
