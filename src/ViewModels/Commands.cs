using System;
using System.Linq;
using PtzJoystickControl.Gui.Core;

namespace PtzJoystickControl.Gui.ViewModels;

public abstract class Command(string name, string[] directions, int[] values)
{
    public string Name => name;

    public string[] Directions => directions;

    public int[] Values => values;
}

/// <summary>Moves the selected camera in a direction (-1, 1; 0 stops) at a speed, for as long as the input is held.</summary>
public class DynamicCommand(CamerasViewModel cameras, string name, string[] directions, int minSpeed, int maxSpeed,
    Action<Camera, int, int> drive) : Command(name, directions, Enumerable.Range(minSpeed, maxSpeed - minSpeed + 1).ToArray())
{
    public void Execute(int direction, int speed)
    {
        if (cameras.SelectedCamera is { } camera) drive(camera.Camera, direction, speed);
    }
}

/// <summary>Acts once with a value when the input is triggered.</summary>
public class StaticCommand(string name, int[] values, Action<int> execute) : Command(name, ["Negative", "Positive"], values)
{
    public void Execute(int value) => execute(value);
}

public static class Commands
{
    public static Command[] All(CamerasViewModel cameras) =>
    [
        new DynamicCommand(cameras, "Pan", ["Left", "Right"], 1, 0x18, (camera, d, s) => camera.Pan(d, s)),
        new DynamicCommand(cameras, "Tilt", ["Up", "Down"], 1, 0x14, (camera, d, s) => camera.Tilt(d, s)),
        new DynamicCommand(cameras, "Zoom", ["Wide", "Tele"], 0, 7, (camera, d, s) => camera.Zoom(d, s)),
        new StaticCommand("Select camera", Enumerable.Range(1, 8).ToArray(),
            n => cameras.SelectedCamera = cameras.Cameras.ElementAtOrDefault(n - 1) ?? cameras.SelectedCamera),
    ];
}
