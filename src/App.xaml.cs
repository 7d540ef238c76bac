using Stoercode.API;
using Stoercode.GUI;

namespace Stoercode;

public partial class App : Application
{
    public App(StartupPage startupPage, INavigator navigator)
    {
        InitializeComponent();

        var navigationPage = new NavigationPage(startupPage);
        MainPage = navigationPage;
        navigator.Initialize(navigationPage);

        MessagingCenter.Send(this, "StartAuthentication");
    }
}
