using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Avalonia.Threading;
using SDL;
using static SDL.SDL3;

namespace PtzJoystickControl.Gui.ViewModels;

public class GamepadsViewModel : ViewModelBase
{
    private readonly Command[] commands;
    private GamepadInfo? selectedGamepadInfo;
    private bool showAxisSettings;

    public GamepadsViewModel(Command[] commands)
    {
        this.commands = commands;
        SDL_Init(SDL_InitFlags.SDL_INIT_JOYSTICK);
        new DispatcherTimer(TimeSpan.FromMilliseconds(10), DispatcherPriority.Input, (_, _) => Poll()).Start();
    }

    public ObservableCollection<GamepadInfo> AvailableGamepads { get; } = new();

    public GamepadInfo? SelectedGamepadInfo
    {
        get => selectedGamepadInfo;
        set { if (Set(ref selectedGamepadInfo, value)) OnPropertyChanged(nameof(InputViewModels)); }
    }

    public InputViewModel[] InputViewModels => SelectedGamepadInfo?.Inputs ?? [];

    public bool ShowAxisSettings
    {
        get => showAxisSettings;
        set
        {
            if (!Set(ref showAxisSettings, value)) return;
            foreach (var input in AvailableGamepads.SelectMany(g => g.Inputs)) input.ShowAxisSettings = value && input.IsAxis;
        }
    }

    public void Poll()
    {
        SDL_UpdateJoysticks();
        using var ids = SDL_GetJoysticks();
        var present = Enumerable.Range(0, ids?.Count ?? 0).Select(i => ids![i]).ToList();
        foreach (var id in present.Where(id => AvailableGamepads.All(g => g.Id != id)))
        {
            var name = SDL_GetJoystickNameForID(id) ?? "Gamepad";
            var gamepad = AvailableGamepads.FirstOrDefault(g => !g.IsConnected && g.Description == name);
            if (gamepad == null) AvailableGamepads.Add(gamepad = new GamepadInfo(name, commands));
            gamepad.Open(id);
            foreach (var input in gamepad.Inputs) input.ShowAxisSettings = ShowAxisSettings && input.IsAxis;
            Trace.WriteLine($"Gamepad added: {name}");
        }
        foreach (var gamepad in AvailableGamepads)
        {
            if (gamepad.IsConnected && !present.Contains(gamepad.Id))
            {
                gamepad.IsConnected = false;
                Trace.WriteLine($"Gamepad removed: {gamepad.Description}");
            }
            if (gamepad.IsConnected) gamepad.Poll();
        }
    }
}

public unsafe class GamepadInfo(string description, Command[] commands) : ViewModelBase
{
    private SDL_Joystick* joystick;
    private bool isConnected;
    private int axes;

    public string Description => description;
    public SDL_JoystickID Id { get; private set; }
    public InputViewModel[] Inputs { get; private set; } = [];
    public bool IsConnected { get => isConnected; set => Set(ref isConnected, value); }

    public void Open(SDL_JoystickID id)
    {
        Id = id;
        joystick = SDL_OpenJoystick(id);
        IsConnected = true;
        if (Inputs.Length > 0) return;
        axes = SDL_GetNumJoystickAxes(joystick);
        Inputs = [.. Enumerable.Range(0, axes).Select(i => new InputViewModel($"Axis {i}", true, commands)),
            .. Enumerable.Range(0, SDL_GetNumJoystickButtons(joystick)).Select(i => new InputViewModel($"Button {i}", false, commands))];
    }

    public void Poll()
    {
        for (var i = 0; i < Inputs.Length; i++)
            Inputs[i].RawInputValue = i < axes
                ? Math.Max(-1, SDL_GetJoystickAxis(joystick, i) / 32767.0)
                : SDL_GetJoystickButton(joystick, i - axes) ? 1 : 0;
    }
}
