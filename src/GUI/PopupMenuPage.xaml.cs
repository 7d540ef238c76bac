/*
 * Shows the popup menu as a Mopups popup page bound to the given view model, with the navigation
 * bar hidden.
 */
using Mopups.Pages;

namespace Stoercode.GUI;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PopupMenuPage : PopupPage
{
    public PopupMenuPage(PopupMenuPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
