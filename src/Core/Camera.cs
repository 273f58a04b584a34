using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace PtzJoystickControl.Gui.Core;

public enum Protocol { UDP, TCP }

/// <summary>
/// A camera driven by VISCA over IP. Sends come no closer than SendWaitTime; a waiting command is
/// replaced by a newer one of its kind, so the latest always goes out. Directions: -1, 1, 0 stops.
/// </summary>
public class Camera
{
    private readonly List<byte[]> queue = new();
    private bool sending;
    private DateTime lastSend;
    private uint sequence;
    private Socket? socket;
    private string? target;
    private int panDirection, tiltDirection, panSpeed = 1, tiltSpeed = 1;

    public string Name { get; set; } = "";
    public string IPAddress { get; set; } = "";
    public int Port { get; set; } = 52381;
    public Protocol Protocol { get; set; }
    public bool UseHeader { get; set; }
    public int SendWaitTime { get; set; } = 50;
    public bool Connected { get; private set; }
    public event Action? ConnectedChanged;

    public void Pan(int direction, int speed)
    {
        (panDirection, panSpeed) = (direction, speed);
        SendPanTilt();
    }

    public void Tilt(int direction, int speed)
    {
        (tiltDirection, tiltSpeed) = (direction, speed);
        SendPanTilt();
    }

    public void Zoom(int direction, int speed) =>
        Send([0x81, 1, 4, 7, (byte)(direction == 0 ? 0 : (direction > 0 ? 0x20 : 0x30) | speed), 0xFF]);

    private void SendPanTilt() => Send([0x81, 1, 6, 1, (byte)panSpeed, (byte)tiltSpeed,
        DriveByte(panDirection), DriveByte(tiltDirection), 0xFF]);

    private static byte DriveByte(int direction) => (byte)(direction < 0 ? 1 : direction > 0 ? 2 : 3);

    private void Send(byte[] command)
    {
        lock (queue)
        {
            var i = queue.FindIndex(q => q.AsSpan(0, 4).SequenceEqual(command.AsSpan(0, 4)));
            if (i < 0) queue.Add(command);
            else queue[i] = command;
            if (sending) return;
            sending = true;
        }
        Task.Run(SendQueued);
    }

    private async Task SendQueued()
    {
        while (true)
        {
            var wait = lastSend.AddMilliseconds(SendWaitTime) - DateTime.UtcNow;
            if (wait > TimeSpan.Zero) await Task.Delay(wait);
            byte[] command;
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    sending = false;
                    return;
                }
                command = queue[0];
                queue.RemoveAt(0);
            }
            lastSend = DateTime.UtcNow;
            try
            {
                var key = $"{Protocol} {IPAddress}:{Port}";
                if (socket == null || key != target)
                {
                    socket?.Dispose();
                    target = key;
                    socket = new Socket(Protocol == Protocol.TCP ? SocketType.Stream : SocketType.Dgram, ProtocolType.Unspecified);
                    await socket.ConnectAsync(IPAddress, Port);
                    _ = Receive(socket);
                }
                await socket.SendAsync(UseHeader ? [1, 0, 0, (byte)command.Length,
                    .. BitConverter.GetBytes(BinaryPrimitives.ReverseEndianness(++sequence)), .. command] : command);
            }
            catch (Exception e)
            {
                Trace.WriteLine($"{Name}: send failed: {e.Message}");
                Disconnect();
            }
        }
    }

    private async Task Receive(Socket receiving)
    {
        try
        {
            while (await receiving.ReceiveAsync(new byte[64]) > 0) SetConnected(true);
        }
        catch (Exception e)
        {
            if (receiving == socket) Trace.WriteLine($"{Name}: receive failed: {e.Message}");
        }
        if (receiving == socket) Disconnect();
    }

    private void Disconnect()
    {
        socket?.Dispose();
        socket = null;
        SetConnected(false);
    }

    private void SetConnected(bool connected)
    {
        if (Connected == connected) return;
        Connected = connected;
        ConnectedChanged?.Invoke();
    }
}
