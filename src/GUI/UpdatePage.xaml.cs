/*
 * Hosts the update screen: it binds the injected view model, hides the navigation bar, and on
 * disappearing makes the view model drop its message subscriptions.
 */
using Microsoft.Maui.Controls;

namespace Stoercode.GUI;

public partial class UpdatePage : ContentPage
{
	private readonly UpdatePageViewModel _viewModel;

	public UpdatePage(UpdatePageViewModel viewModel)
	{
		BindingContext = viewModel;
		_viewModel = viewModel;

		this.InitializeComponent();

		NavigationPage.SetHasNavigationBar(this, false);

	}

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
		_viewModel.UnsubscribeAll();
    }
}
