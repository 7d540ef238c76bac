/*
 * Shows the view model's text and colour, and ends its message subscriptions when the popup
 * disappears.
 */
using Mopups.Pages;

namespace Stoercode.GUI;

public partial class LoadingPopupPage : PopupPage
{
    private readonly LoadingPopupPageViewModel _viewModel;

    public LoadingPopupPage(LoadingPopupPageViewModel viewModel)
    {
        BindingContext = viewModel;
        _viewModel = viewModel;

        InitializeComponent();

        NavigationPage.SetHasNavigationBar(this, false);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Subscriptions are made only in the view model's constructor, so a reopened instance gets
        // no further text updates.
        _viewModel.UnsubscribeAll();
    }
}
