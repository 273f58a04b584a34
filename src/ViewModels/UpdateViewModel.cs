using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace PtzJoystickControl.Gui.ViewModels;

public class UpdateViewModel(string newVersion, string url)
{
    public string NewVersion => newVersion;

    public void Download()
    {
        try
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception e)
        {
            Trace.WriteLine($"Could not open {url}: {e.Message}");
        }
    }

    /// <summary>Asks for the latest release; null when it is not newer than this build.</summary>
    public static async Task<UpdateViewModel?> Check(string address)
    {
        using var http = new HttpClient();
        http.DefaultRequestHeaders.UserAgent.ParseAdd("PtzJoystickControl");
        using var json = JsonDocument.Parse(await http.GetStringAsync(address));
        var tag = json.RootElement.GetProperty("tag_name").GetString()!;
        var latest = Version.Parse(tag.TrimStart('v'));
        return latest > typeof(App).Assembly.GetName().Version
            ? new UpdateViewModel(tag, json.RootElement.GetProperty("html_url").GetString()!)
            : null;
    }
}
