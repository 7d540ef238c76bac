/*
 * Binds the injected view model before building the XAML, then hides the navigation bar for this
 * page.
 */
namespace Stoercode.GUI;

public partial class NavigationElementPage : ContentPage
{
    public NavigationElementPage(NavigationElementPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
