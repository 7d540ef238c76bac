namespace Stoercode.GUI;

public partial class FavoritenPage : ContentPage
{
    public FavoritenPage(FavoritenPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }
}
