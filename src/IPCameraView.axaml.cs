/*
 * Avalonia user control whose constructor loads its paired XAML markup to build the view.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PtzJoystickControl.Gui.Views
{
    public class IPCameraView : UserControl
    {
        public IPCameraView()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
