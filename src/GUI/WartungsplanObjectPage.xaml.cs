/*
 * Page that binds to its view model, starts the view model's camera picture subscriptions each
 * time it appears and calls its unsubscribe routine each time it disappears.
 */
namespace Stoercode.GUI;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WartungsplanObjectPage : ContentPage
{
	
	      
	      private readonly WartungsplanObjectPageViewModel _viewModel;
	      public WartungsplanObjectPage(WartungsplanObjectPageViewModel viewModel)
    {        BindingContext = viewModel;
        
                _viewModel = viewModel;
        // The binding context is set before this call, so bindings created while loading the XAML
        // already see the view model.
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();

        _viewModel.CameraPictureSubscriptions();
    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Balances the subscription call made on every appearance.
        _viewModel.UnsubscribeAll();
    }
}
