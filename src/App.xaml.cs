/*
 * Builds a navigation stack rooted at StartupPage from the service container, makes it the main
 * page, hands it to the navigator, then broadcasts StartAuthentication.
 */
using Stoercode.API;
using Stoercode.GUI;
using Stoercode.Logic.HelperClasses;

namespace Stoercode;

public partial class App : Application
{
    public App(INavigator navigator)
    {
        InitializeComponent();

        var navigationPage = new NavigationPage(ServiceHelper.GetService<StartupPage>());
        MainPage = navigationPage;
        navigator.Initialize(navigationPage);

        MessagingCenter.Send(this, "StartAuthentication");
    }
}
