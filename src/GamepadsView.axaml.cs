/*
 * Avalonia user control whose constructor loads its associated XAML markup to build its content.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PtzJoystickControl.Gui.Views
{
    public partial class GamepadsView : UserControl
    {
        public GamepadsView()
        {
            // Must run in the constructor so the markup is loaded before the control is used.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
