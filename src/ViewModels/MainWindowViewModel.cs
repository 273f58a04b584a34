using System;
using Avalonia.Layout;

namespace PtzJoystickControl.Gui.ViewModels;

public class MainWindowViewModel : ViewModelBase
{
    private bool acrylicEnabled;

    public MainWindowViewModel()
    {
        GamepadsViewModel = new GamepadsViewModel(Commands.All(CamerasViewModel));
    }

    public GamepadsViewModel GamepadsViewModel { get; }
    public CamerasViewModel CamerasViewModel { get; } = new();

    public bool AcrylicEnabled { get => acrylicEnabled; set => Set(ref acrylicEnabled, value); }

    public HorizontalAlignment TitleHorizontalAlignment =>
        OperatingSystem.IsWindows() ? HorizontalAlignment.Left : HorizontalAlignment.Center;
}
