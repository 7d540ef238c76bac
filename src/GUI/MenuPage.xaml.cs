/*
 * Shows a MAUI page bound to an injected view model, with the navigation bar hidden.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Stoercode.GUI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage(MenuPageViewModel viewModel)
        {
            // The context is set before the XAML loads, so its bindings resolve against the view
            // model as they are created.
            BindingContext = viewModel;
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
