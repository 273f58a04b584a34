/*
 * Shows one input's command settings in an Avalonia view. The constructor loads the XAML and
 * resolves the parameter ContentControl by name. When the bound InputViewModel reports a new
 * SelectedCommand, the handler clears and restores that control's template so it is applied again.
 */
using Avalonia;
using Avalonia.Media;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Controls;
using Avalonia.Platform;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.Templates;
using PtzJoystickControl.Gui.ViewModels;

namespace PtzJoystickControl.Gui.Views;

public class InputCommandView : UserControl
{
    /// <summary>
    /// Set by InitializeComponent from the name scope and must be found before a command change
    /// arrives.
    /// </summary>
    internal ContentControl CommandParamContentControl;
    
    public InputCommandView()
    {
        this.InitializeComponent(true);
    }

    /// <summary>The parameter template depends on the command: build it anew when that changes.</summary>
    protected override void OnDataContextChanged(System.EventArgs e)
    {
        base.OnDataContextChanged(e);
        if (DataContext is InputViewModel input)
            input.PropertyChanged += (_, args) =>
            {
                if (args.PropertyName != nameof(InputViewModel.SelectedCommand)) return;
                var template = CommandParamContentControl.ContentTemplate;
                // Assigning the same template again is no change, so clearing it first makes the
                // control rebuild its content.
                CommandParamContentControl.ContentTemplate = null;
                CommandParamContentControl.ContentTemplate = template;
            };
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
    /// <summary>
    /// Loads the XAML only when loadXaml is true, then resolves the named control either way.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml) AvaloniaXamlLoader.Load(this);
        CommandParamContentControl = 
            this.FindNameScope()?.Find<ContentControl>("CommandParamContentControl");
    }
}
