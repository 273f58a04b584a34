using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using PtzJoystickControl.Gui.ViewModels;
using PtzJoystickControl.Gui.Views;

namespace PtzJoystickControl.Gui;

public class App : Application
{
    private static Mutex? instanceMutex;

    public override void Initialize() => AvaloniaXamlLoader.Load(this);

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            if (AnotherInstanceRunning())
                desktop.MainWindow = new InstanceRunningWindow();
            else
            {
                if (desktop.Args?.Contains("--log") == true)
                    new LogWindow { DataContext = new LogViewModel() }.Show();
                desktop.ShutdownMode = ShutdownMode.OnMainWindowClose;
                desktop.MainWindow = CreateMainWindow();
            }
        }
        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>The mutex stays held while this process runs.</summary>
    public static bool AnotherInstanceRunning()
    {
        instanceMutex = new Mutex(true, "PtzJoystickControl", out bool createdNew);
        return !createdNew;
    }

    public static MainWindow CreateMainWindow()
    {
        var viewModel = new MainWindowViewModel();
        var window = new MainWindow { DataContext = viewModel };
        window.Opened += async (_, _) =>
        {
            viewModel.AcrylicEnabled = window.ActualTransparencyLevel == WindowTransparencyLevel.AcrylicBlur;
            var address = Environment.GetEnvironmentVariable("PTZ_UPDATE_URL");
            if (string.IsNullOrEmpty(address)) return;
            try
            {
                if (await UpdateViewModel.Check(address) is { } update)
                    await new UpdateDialogWindow { DataContext = update }.ShowDialog(window);
            }
            catch (Exception e)
            {
                Trace.WriteLine($"Update check failed: {e.Message}");
            }
        };
        return window;
    }
}
