namespace Stoercode.GUI;

public partial class FavoritenPage : ContentPage
{
    public FavoritenPage(FavoritenPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }

    private void OnItemTapped(object sender, ItemTappedEventArgs e)
    {
        // clear selection, so a second tap on the same manufacturer toggles it back
        ((ListView)sender).SelectedItem = null;
    }
}
