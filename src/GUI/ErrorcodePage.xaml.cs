/*
 * Device page that sets its injected view model as binding context before loading its XAML and
 * hides the navigation bar.
 */
namespace Stoercode.GUI;

public partial class ErrorcodePage : ContentPage
{
    public ErrorcodePage(ErrorcodePageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
