/*
 * A page that binds to the view model it is given, hides the navigation bar, and renews the view
 * model's subscriptions each time it appears, then drops them and signals closing when it
 * disappears.
 */
using Microsoft.Maui.Controls;

namespace Stoercode.GUI;

public partial class WartungsplanPage : ContentPage
{
    private readonly WartungsplanPageViewModel _viewModel;
    public WartungsplanPage(WartungsplanPageViewModel viewModel)
    {
        BindingContext = viewModel;
        _viewModel = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Clearing first keeps a page that appears again from subscribing on top of earlier
        // subscriptions.
        _viewModel.UnsubscribeAll();
        _viewModel.InitializeSubscriptions();
    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        _viewModel.UnsubscribeAll();

        // BindingContext can be reassigned after construction, so OnClosed runs only while it
        // still holds this view model type.
        if (BindingContext is WartungsplanPageViewModel vm)
            vm.OnClosed();
    }
}
