using System;
using Avalonia.Threading;
using PtzJoystickControl.Gui.Core;

namespace PtzJoystickControl.Gui.ViewModels;

public class CameraViewModel : ViewModelBase
{
    public CameraViewModel(Camera camera)
    {
        Camera = camera;
        camera.ConnectedChanged += () => Dispatcher.UIThread.Post(() => OnPropertyChanged(nameof(Connected)));
    }

    public Camera Camera { get; }
    public Protocol[] Protocols { get; } = Enum.GetValues<Protocol>();
    public bool Connected => Camera.Connected;
    public string Name { get => Camera.Name; set => Camera.Name = value; }
    public string IPAddress { get => Camera.IPAddress; set => Camera.IPAddress = value; }
    public int Port { get => Camera.Port; set => Camera.Port = value; }
    public Protocol Protocol { get => Camera.Protocol; set => Camera.Protocol = value; }
    public bool UseHeader { get => Camera.UseHeader; set => Camera.UseHeader = value; }
    public int SendWaitTime { get => Camera.SendWaitTime; set => Camera.SendWaitTime = value; }
}
