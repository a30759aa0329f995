/*
 * Keeps the program's settings in JYJF.json beside the executable. Save serializes the current
 * object; Refresh reads the file, or takes defaults when it is absent, and copies every public
 * property onto this same instance, so code holding UserContext.Instance.AppSetting sees the
 * reloaded values.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Beldevo.Configuration;

public class AppSetting
{
    static readonly string fileName = Path.Combine(AppContext.BaseDirectory, "JYJF.json");

    /// <summary>
    /// Written as the enum name, e.g. "Advanced", not as a number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DataBaseOptions DataBaseOption { get; set; }
    public string ServerConnection { get; set; } = "Host=localhost;Username=postgres;Password=postgres";
    public string DataFolder { get; set; } = "Data";
    public bool IsAddPasswordToAccount { get; set; }

    public void Refresh()
    {
        var stored = File.Exists(fileName) ? JsonSerializer.Deserialize<AppSetting>(File.ReadAllText(fileName)) : new AppSetting();
        foreach (var property in typeof(AppSetting).GetProperties())
        {
            property.SetValue(this, property.GetValue(stored));
        }
    }

    public void Save() => File.WriteAllText(fileName, JsonSerializer.Serialize(this));
}

public static class CommentConfig
{
    public static bool IsAddPasswordToAccount => UserContext.Instance.AppSetting.IsAddPasswordToAccount;
}
