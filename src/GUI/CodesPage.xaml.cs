/*
 * Page code that uses the injected view model as its binding context, hides the navigation bar,
 * and may drop the view model's subscriptions when the page disappears.
 */
using Stoercode.Logic;

namespace Stoercode.GUI;

public partial class CodesPage : ContentPage
{
	private readonly CodesPageViewModel _viewModel;

	public CodesPage(CodesPageViewModel viewModel)
	{
        InitializeComponent();
		_viewModel = viewModel;
		BindingContext = viewModel;
        NavigationPage.SetHasNavigationBar(this, false);
    }

    private void CrashStopperHack_Focused(object sender, FocusEventArgs e)
    {
        // Gives up focus as soon as this control gains it, so it never stays focused.
        CrashStopperHack.Unfocus();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Subscriptions are dropped only when the view model's flag is set; otherwise they stay
        // active after the page disappears.
        if (_viewModel.IsUnsubscribeSubscriptions)
        {
            _viewModel.UnsubscribeAll();
        }
    }
}
