/*
 * Code-behind for the debug log page: binds the received view model, builds the XAML layout, hides
 * the navigation bar.
 */
using Microsoft.Maui.Controls.Xaml;

namespace Stoercode.GUI;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DebugPage : ContentPage
{
    public DebugPage(DebugPageViewModel viewModel)
    {
        // Set before InitializeComponent, so bindings resolve against the view model as the layout
        // is built.
        BindingContext = viewModel;

        InitializeComponent();

        NavigationPage.SetHasNavigationBar(this, false);
    }
}
