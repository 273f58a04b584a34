using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using PtzJoystickControl.Gui;
using PtzJoystickControl.Gui.Core;
using PtzJoystickControl.Gui.ViewModels;
using Xunit;

/// <summary>A camera's peer on 127.0.0.1: takes what is sent and answers ACK.</summary>
public sealed class CameraPeer : IDisposable
{
    private readonly UdpClient udp = new(new IPEndPoint(IPAddress.Loopback, 0));
    private readonly TcpListener tcp = new(IPAddress.Loopback, 0);
    private Task<TcpClient>? accepted;
    private NetworkStream? stream;

    public CameraPeer() => tcp.Start();

    public async Task<string> Receive(int length)
    {
        using var timeout = new CancellationTokenSource(5000);
        var bytes = new byte[length];
        if (accepted == null)
        {
            var datagram = await udp.ReceiveAsync(timeout.Token);
            await udp.SendAsync(new byte[] { 0x90, 0x41, 0xFF }, datagram.RemoteEndPoint, timeout.Token);
            return Convert.ToHexString(datagram.Buffer);
        }
        stream ??= (await accepted).GetStream();
        await stream.ReadExactlyAsync(bytes, timeout.Token);
        return Convert.ToHexString(bytes);
    }

    public CameraViewModel AddTo(CamerasViewModel cameras, Protocol protocol = Protocol.UDP)
    {
        cameras.AddCamera();
        var camera = cameras.SelectedCamera = cameras.Cameras.Last();
        var port = (protocol == Protocol.UDP ? udp.Client : tcp.Server).LocalEndPoint;
        (camera.IPAddress, camera.Port, camera.Protocol) = ("127.0.0.1", ((IPEndPoint)port!).Port, protocol);
        if (protocol == Protocol.TCP) accepted = tcp.AcceptTcpClientAsync();
        return camera;
    }

    public void Dispose()
    {
        udp.Dispose();
        tcp.Stop();
    }
}

public class CameraTests
{
    [AvaloniaFact]
    public async Task CamerasPanelAddsRemovesAndShowsStatus()
    {
        var window = App.CreateMainWindow();
        window.Show();
        var cameras = ((MainWindowViewModel)window.DataContext!).CamerasViewModel;
        window.GetVisualDescendants().OfType<Button>().Single(b => b.Content is "Add").Command!.Execute(null);
        using var peer = new CameraPeer();
        var second = peer.AddTo(cameras);
        Assert.Equal(["Camera 1", "Camera 2"], cameras.Cameras.Select(c => c.Name));

        Commands.All(cameras).OfType<DynamicCommand>().First().Execute(1, 3);
        await peer.Receive(9);
        for (var i = 0; i < 100 && !second.Connected; i++) await Task.Delay(20);
        Dispatcher.UIThread.RunJobs();
        Assert.Contains(window.GetVisualDescendants().OfType<TextBlock>(), t => t.Text == "Connected");

        var remove = window.GetVisualDescendants().OfType<Button>().First(b => ToolTip.GetTip(b) is "Remove Camera");
        remove.Command!.Execute(remove.CommandParameter);
        Assert.Equal(["Camera 2"], cameras.Cameras.Select(c => c.Name));
    }

    [Fact]
    public async Task SendsWithHeaderOverUdpAndKeepsTheIntervalOverTcp()
    {
        var cameras = new CamerasViewModel();
        var commands = Commands.All(cameras).OfType<DynamicCommand>().ToArray();
        using var peer = new CameraPeer();
        peer.AddTo(cameras).UseHeader = true;
        commands[0].Execute(1, 5);
        Assert.Equal("01000009000000018101060105010203FF", await peer.Receive(17));
        commands[1].Execute(-1, 4);
        commands[2].Execute(1, 7);
        Assert.Equal("01000009000000028101060105040201FF", await peer.Receive(17));
        Assert.Equal("01000006000000038101040727FF", await peer.Receive(14));

        peer.AddTo(cameras, Protocol.TCP).SendWaitTime = 300;
        commands[0].Execute(1, 9);
        Assert.Equal("8101060109010203FF", await peer.Receive(9));
        var interval = System.Diagnostics.Stopwatch.StartNew();
        commands[0].Execute(1, 5);
        commands[0].Execute(0, 1);
        Assert.Equal("8101060101010303FF", await peer.Receive(9));
        Assert.True(interval.ElapsedMilliseconds > 200);
    }
}
