using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PtzJoystickControl.Gui.Views;

public class CamerasView : UserControl
{
    public CamerasView() => AvaloniaXamlLoader.Load(this);
}
