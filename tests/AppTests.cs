using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using PtzJoystickControl.Gui;
using PtzJoystickControl.Gui.ViewModels;
using PtzJoystickControl.Gui.Views;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

public class TestApp
{
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
}

public class AppTests
{
    [AvaloniaFact]
    public void MainWindowShowsBothPanels()
    {
        var window = App.CreateMainWindow();
        window.Show();
        var viewModel = (MainWindowViewModel)window.DataContext!;
        Assert.Same(viewModel.GamepadsViewModel, window.GetVisualDescendants().OfType<GamepadsView>().Single().DataContext);
        Assert.Same(viewModel.CamerasViewModel, window.GetVisualDescendants().OfType<CamerasView>().Single().DataContext);
    }

    [Fact]
    public void SecondStartIsToldAnInstanceRuns()
    {
        App.AnotherInstanceRunning();
        Assert.True(App.AnotherInstanceRunning());
    }

    [Fact]
    public async Task UpdateCheckReportsOnlyANewerRelease()
    {
        Assert.Equal("v9.1.0", (await Serve("""{"tag_name": "v9.1.0", "html_url": "http://localhost/r"}"""))!.NewVersion);
        Assert.Null(await Serve("""{"tag_name": "v1.0.0", "html_url": "http://localhost/r"}"""));
        await Assert.ThrowsAnyAsync<Exception>(() => Serve("<html>"));
    }

    private static async Task<UpdateViewModel?> Serve(string body)
    {
        var port = Random.Shared.Next(20000, 60000);
        using var listener = new HttpListener { Prefixes = { $"http://127.0.0.1:{port}/" } };
        listener.Start();
        var check = UpdateViewModel.Check($"http://127.0.0.1:{port}/latest");
        var context = await listener.GetContextAsync();
        await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body));
        context.Response.Close();
        return await check;
    }

    [Fact]
    public void LogCollectsTraceAndClears()
    {
        var log = new LogViewModel();
        Trace.WriteLine("camera send failed: test");
        Assert.Contains("camera send failed: test", log.Log);
        log.ClearLog();
        Assert.DoesNotContain("camera send failed: test", log.Log);
    }
}
