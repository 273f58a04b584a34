using System;

namespace PtzJoystickControl.Gui.ViewModels;

public class InputViewModel : ViewModelBase
{
    private double rawInputValue, inputValue, saturation, deadZone;
    private bool defaultCenter = true, inverted, showAxisSettings;
    private Command? selectedCommand;
    private string outputValue = "";
    private (int Direction, int Speed) drive;
    private int trigger;

    public InputViewModel(string name, bool isAxis, Command[] commands)
    {
        Name = name;
        IsAxis = isAxis;
        Commands = commands;
        if (isAxis)
        {
            deadZone = 0.1;
            SecondInputViewModel = new InputViewModel("", false, commands);
        }
    }

    public string Name { get; }
    public bool IsAxis { get; }
    public Command[] Commands { get; }

    /// <summary>For an axis with a static command: the command of the other direction, fed like a button.</summary>
    public InputViewModel? SecondInputViewModel { get; }

    public double MinValue => IsAxis ? -1 : 0;
    public double MaxValue => 1;
    public double RawInputValue { get => rawInputValue; set { if (Set(ref rawInputValue, value)) Update(); } }
    public double InputValue { get => inputValue; private set => Set(ref inputValue, value); }
    public string OutputValue { get => outputValue; private set => Set(ref outputValue, value); }
    public bool DefaultCenter { get => defaultCenter; set { if (Set(ref defaultCenter, value)) Update(); } }
    public bool Inverted { get => inverted; set { if (Set(ref inverted, value)) Update(); } }
    public double Saturation { get => saturation; set { if (Set(ref saturation, value)) Update(); } }
    public double DeadZone { get => deadZone; set { if (Set(ref deadZone, value)) Update(); } }
    public bool ShowAxisSettings { get => showAxisSettings; set => Set(ref showAxisSettings, value); }

    public Command? SelectedCommand
    {
        get => selectedCommand;
        set
        {
            if (selectedCommand == value) return;
            CommandDirection = 1;
            CommandValue = value is DynamicCommand ? value.Values[^1] : value?.Values[0] ?? 0;
            drive = default;
            Set(ref selectedCommand, value);
            OnPropertyChanged(nameof(IsCleared));
            OnPropertyChanged(nameof(ShowSecondCommand));
        }
    }

    public int CommandDirection { get; set; }

    /// <summary>Speed (an axis: top speed) of a dynamic command, value of a static one.</summary>
    public int CommandValue { get; set; }

    public bool IsCleared => SelectedCommand != null;
    public bool ShowSecondCommand => IsAxis && SelectedCommand is StaticCommand;

    public void ClearCommand() => SelectedCommand = null;

    private void Update()
    {
        var value = RawInputValue;
        if (IsAxis)
        {
            if (Inverted) value = -value;
            if (!DefaultCenter) value = (value + 1) / 2;
            var size = Math.Abs(value);
            value = Math.Sign(value) * (size <= DeadZone ? 0
                : size >= 1 - Saturation ? 1
                : (size - DeadZone) / (1 - Saturation - DeadZone));
        }
        InputValue = value;

        if (SelectedCommand is DynamicCommand dynamic)
        {
            var slowest = dynamic.Values[0];
            var direction = IsAxis ? Math.Sign(value) : value >= 0.5 ? CommandDirection * 2 - 1 : 0;
            var speed = direction == 0 ? slowest
                : IsAxis ? slowest + (int)Math.Round(Math.Abs(value) * (CommandValue - slowest))
                : CommandValue;
            if (drive == (direction, speed)) return;
            drive = (direction, speed);
            dynamic.Execute(direction, speed);
            OutputValue = direction == 0 ? "Stop" : $"{dynamic.Directions[(direction + 1) / 2]} {speed}";
            return;
        }

        var state = value >= 0.5 ? 1 : value <= -0.5 ? -1 : 0;
        if (state == trigger) return;
        trigger = state;
        var triggerDirection = IsAxis ? CommandDirection * 2 - 1 : 1;
        if (SecondInputViewModel != null) SecondInputViewModel.RawInputValue = state == -triggerDirection ? 1 : 0;
        if (state == triggerDirection && SelectedCommand is StaticCommand command)
        {
            command.Execute(CommandValue);
            OutputValue = $"{command.Name} {CommandValue}";
        }
    }
}
