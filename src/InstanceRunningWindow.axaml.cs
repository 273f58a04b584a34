/*
 * Window that loads its XAML markup, then keeps a named element from it.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PtzJoystickControl.Gui.Views;

public class InstanceRunningWindow : Window
{
    internal Window Window;

    public InstanceRunningWindow()
    {
        InitializeComponent(true);
    }
    
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
        Window = this.FindNameScope()?.Find<Window>("Window");
    }
}
