using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using PtzJoystickControl.Gui.ViewModels;
using PtzJoystickControl.Gui.Views;
using SDL;
using Xunit;
using static SDL.SDL3;

public class GamepadTests
{
    private static unsafe SDL_JoystickID Attach(string name)
    {
        SDL_INIT_INTERFACE(out SDL_VirtualJoystickDesc desc);
        (desc.naxes, desc.nbuttons) = (2, 1);
        fixed (byte* bytes = System.Text.Encoding.UTF8.GetBytes(name + "\0"))
        {
            desc.name = bytes;
            return SDL_AttachVirtualJoystick(&desc);
        }
    }

    private static unsafe void Move(SDL_JoystickID id, short value) => SDL_SetJoystickVirtualAxis(SDL_GetJoystickFromID(id), 0, value);

    [AvaloniaFact]
    public void ListsGamepadsAndTheirInputs()
    {
        var gamepads = new GamepadsViewModel([]);
        var id = Attach("Test Pad");
        gamepads.Poll();
        var pad = gamepads.SelectedGamepadInfo = gamepads.AvailableGamepads.Single(g => g.Description == "Test Pad");
        Assert.Equal(["Axis 0", "Axis 1", "Button 0"], gamepads.InputViewModels.Select(i => i.Name));
        Move(id, -32768);
        gamepads.Poll();
        Assert.Equal(-1, gamepads.InputViewModels[0].InputValue);
        SDL_DetachVirtualJoystick(id);
        gamepads.Poll();
        Assert.False(pad.IsConnected);
    }

    [AvaloniaFact]
    public void ShowsTheTemplateOfInputAndCommandKind()
    {
        var commands = Commands.All(new CamerasViewModel());
        var axis = new InputViewModel("Axis 0", true, commands);
        var button = new InputViewModel("Button 0", false, commands);
        var window = new Window { Content = new StackPanel { Children = { new InputView { DataContext = axis }, new InputView { DataContext = button } } } };
        window.Show();
        InputCommandView View(object? input) => window.GetVisualDescendants().OfType<InputCommandView>().First(v => v.DataContext == input);
        string?[] Shown(InputViewModel input)
        {
            Dispatcher.UIThread.RunJobs();
            return View(input).GetVisualDescendants().OfType<ContentControl>().Single(c => c.Name == "CommandParamContentControl")
                .GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text).ToArray();
        }
        axis.SelectedCommand = commands[0];
        Assert.Contains("Max speed", Shown(axis));
        axis.SelectedCommand = commands[3];
        Assert.Contains("Trigger", Shown(axis));
        Assert.True(View(axis.SecondInputViewModel).IsEffectivelyVisible);
        button.SelectedCommand = commands[0];
        Assert.Contains("Speed", Shown(button));
        button.SelectedCommand = commands[3];
        Assert.DoesNotContain("Trigger", Shown(button));
        button.ClearCommand();
        Assert.Equal("Select a command", Shown(button).Single());
    }

    [Fact]
    public void ShapesTheAxisValue()
    {
        var axis = new InputViewModel("Axis 0", true, []) { DeadZone = 0.1, Saturation = 0.2 };
        double At(double raw)
        {
            axis.RawInputValue = raw;
            return Math.Round(axis.InputValue, 3);
        }
        Assert.Equal(0, At(-0.05));
        Assert.Equal(0.5, At(0.45));
        Assert.Equal(1, At(0.85));
        axis.Inverted = true;
        Assert.Equal(-1, At(0.85));
        axis.DefaultCenter = false;
        Assert.Equal(0, At(1));
        Assert.Equal(0.5, At(0.1));
    }

    [AvaloniaFact]
    public async Task MappedAxisDrivesTheSelectedCamera()
    {
        var main = new MainWindowViewModel();
        using var peer = new CameraPeer();
        peer.AddTo(main.CamerasViewModel);
        var id = Attach("Pad chain");
        main.GamepadsViewModel.Poll();
        var axis = main.GamepadsViewModel.AvailableGamepads.Single(g => g.Description == "Pad chain").Inputs[0];
        axis.SelectedCommand = axis.Commands[0];
        Move(id, 32767);
        main.GamepadsViewModel.Poll();
        Assert.Equal("8101060118010203FF", await peer.Receive(9));
        Move(id, 0);
        main.GamepadsViewModel.Poll();
        Assert.Equal("8101060101010303FF", await peer.Receive(9));
    }
}
