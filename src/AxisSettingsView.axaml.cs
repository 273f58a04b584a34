/*
 * Builds an Avalonia user control whose content comes from XAML markup loaded at construction.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PtzJoystickControl.Gui.Views;

public class AxisSettingsView : UserControl
{
    public AxisSettingsView()
    {
        this.InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
