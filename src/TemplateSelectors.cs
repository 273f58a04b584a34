using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Metadata;
using PtzJoystickControl.Gui.ViewModels;

namespace PtzJoystickControl.Gui.Views;

public abstract class KeyedTemplateSelector : IDataTemplate
{
    [Content]
    public Dictionary<string, IDataTemplate> Templates { get; } = new();

    public Control? Build(object? param) => Templates[Key(param)].Build(param);

    public bool Match(object? data) => true;

    protected abstract string Key(object? data);
}

public class CameraStatusTemplateSelector : KeyedTemplateSelector
{
    protected override string Key(object? data) => data is true ? "true" : "false";
}

public class CommandPropsTemplateSelector : KeyedTemplateSelector
{
    protected override string Key(object? data) => data is InputViewModel { SelectedCommand: { } command } input
        ? $"{(input.IsAxis ? "Axis" : "Button")}With{(command is DynamicCommand ? "Dynamic" : "Static")}Command"
        : "NoCommandSelected";
}
