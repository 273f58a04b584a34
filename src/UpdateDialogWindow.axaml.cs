/*
 * Window that loads its XAML, then stores the element named "Window" from its name scope.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PtzJoystickControl.Gui.Views
{
    public class UpdateDialogWindow : Window
    {
        /// <summary>
        /// Null if the control has no name scope.
        /// </summary>
        internal Window Window;
        
        public UpdateDialogWindow()
        {
            InitializeComponent();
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
}
