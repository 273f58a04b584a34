using System.Diagnostics;
using System.Text;
using Avalonia.Threading;

namespace PtzJoystickControl.Gui.ViewModels;

/// <summary>Collects everything written to Trace, Avalonia's own log included.</summary>
public class LogViewModel : ViewModelBase
{
    private readonly StringBuilder log = new();

    public LogViewModel() => Trace.Listeners.Add(new Listener(this));

    public string Log { get { lock (log) return log.ToString(); } }

    public void ClearLog()
    {
        lock (log) log.Clear();
        OnPropertyChanged(nameof(Log));
    }

    private class Listener(LogViewModel owner) : TraceListener
    {
        public override void Write(string? message)
        {
            lock (owner.log) owner.log.Append(message);
            Dispatcher.UIThread.Post(() => owner.OnPropertyChanged(nameof(Log)));
        }

        public override void WriteLine(string? message) => Write(message + "\n");
    }
}
