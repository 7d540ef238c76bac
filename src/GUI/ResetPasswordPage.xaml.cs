/*
 * Shows the reset-password screen, bound to its injected view model, without a navigation bar.
 */
namespace Stoercode.GUI;

public partial class ResetPasswordPage : ContentPage
{
	public ResetPasswordPage(ResetPasswordPageViewModel viewModel)
	{
		// Set before InitializeComponent so XAML bindings resolve against this view model.
		BindingContext = viewModel;
		InitializeComponent();

		NavigationPage.SetHasNavigationBar(this, false);
    }
}
