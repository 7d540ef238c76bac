/*
 * Code-behind for the toast popup; it takes the view model that supplies the bound text and
 * background colour.
 */
using Mopups.Animations;
using Mopups.Pages;
namespace Stoercode.GUI;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomToastPage : PopupPage
{
    public CustomToastPage(CustomToastPageViewModel viewModel)
    {
        // Set before the XAML loads so its bindings resolve against this view model.
        BindingContext = viewModel;
        InitializeComponent(); NavigationPage.SetHasNavigationBar(this, false);
    }
}
