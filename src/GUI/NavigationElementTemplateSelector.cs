/*
 * Chooses the display template for each item in a templated list: anything that is not a
 * NavigationElement gets no template, and every NavigationElement gets TemplateWithDefaultIcon.
 */
using Microsoft.Maui.Graphics;
using Stoercode.Datatypes;
using Color = Microsoft.Maui.Graphics.Color;

namespace Stoercode.GUI;

public class NavigationElementTemplateSelector : DataTemplateSelector
{
    public DataTemplate TemplateWithAvailableIcon { get; set; }
    public DataTemplate TemplateWithDefaultIcon { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is not NavigationElement)
        {
            return null;
        }

        return TemplateWithDefaultIcon;
    }
}
