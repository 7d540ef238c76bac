/*
 * Builds the MAUI app by registering app services, Android device services, view models and views
 * in the dependency container, then hands the built service provider to ServiceHelper so that code
 * not created by the container can still resolve services. CreateMauiApp chains the four Register
 * extension methods on one builder. Every registration here is a singleton, so each page, view
 * model and service is created once and keeps its state for the life of the app. Types are
 * resolved only after Build, so the order of the chain matters only where one service type is
 * registered twice, as App is.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using Mopups.Interfaces;
using Mopups.Services;
using Stoercode.API;
using Stoercode.GUI;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Logic.HelperClasses.Controlls;
using Stoercode.Persistence;
using Stoercode.Services;

namespace Stoercode
{
    public static class MauiProgram
    {
        #region public methods
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            // Each Register extension adds to the same service collection and returns the builder,
            // so the calls chain. Nothing is constructed until it is resolved after Build, except
            // the instances created inline in RegisterAppServices.
            builder
                .UseMauiApp<App>()
                .RegisterAppServices()
                .RegisterDeviceServices()
                .RegisterViewModels()
                .RegisterViews();

            var app = builder.Build();
            // This must come after Build. The update startup tasks resolve IUpdateController
            // through ServiceHelper in their field initializers, so they depend on this call
            // having run before they are created.
            ServiceHelper.Initialize(app.Services);
            return app;
        }

        public static MauiAppBuilder RegisterViewModels(this MauiAppBuilder mauiAppBuilder)
        {
            // App is registered again in RegisterViews. For single resolution the container uses
            // the later descriptor, and both descriptors are the same singleton type.
            mauiAppBuilder.Services.AddSingleton<App>();
            mauiAppBuilder.Services.AddSingleton<CircularProgressBarViewModel>();
            mauiAppBuilder.Services.AddSingleton<AdditionalDocumentPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<CodesPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<DataItemDetailPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<ErrorcodePageViewModel>();
            mauiAppBuilder.Services.AddSingleton<FavoritenPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<ImprintPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<LoginPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<MenuPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<PopupMenuPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<LoadingPopupPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<SearchResultPageViewModel>();
            // Behaviors and template selectors are singletons too, so every view that resolves one
            // shares a single instance.
            mauiAppBuilder.Services.AddSingleton<WebviewNativeInteractionBehavior>();
            mauiAppBuilder.Services.AddSingleton<WartungsplanObjectPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<WartungsplanPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<NavigationElementTemplateSelector>();
            mauiAppBuilder.Services.AddSingleton<MainTemplateViewModel>();
            mauiAppBuilder.Services.AddSingleton<UpdatePageViewModel>();
            mauiAppBuilder.Services.AddSingleton<StartupPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<NavigationElementPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<ResetPasswordPageViewModel>();
            return mauiAppBuilder;
        }

        public static MauiAppBuilder RegisterDeviceServices(this MauiAppBuilder mauiAppBuilder)
        {
            // The Droid implementations are bound without any platform condition, so these
            // interfaces resolve to the Android types wherever this builder runs.
            mauiAppBuilder.Services.AddSingleton<IHasher, Droid.NativeHasher>();
            mauiAppBuilder.Services.AddSingleton<IFileHelper, Droid.FileHelper>();
            mauiAppBuilder.Services.AddSingleton<IEncrypting, Droid.Encrypting>();
            mauiAppBuilder.Services.AddSingleton<IDecrypting, Droid.Decrypting>();
            mauiAppBuilder.Services.AddSingleton<IRecorder, Droid.Services.SoundService>();
            mauiAppBuilder.Services.AddSingleton<IRumbleService, Droid.Services.RumbleService>();
            mauiAppBuilder.Services.AddSingleton<IBiometricPieAuthenticate, Droid.Services.TouchIdAuthService>();
            mauiAppBuilder.Services.AddSingleton<IBiometricAuthenticateService, Droid.Services.BiometricAuthService>();
            return mauiAppBuilder;
        }

        public static MauiAppBuilder RegisterAppServices(this MauiAppBuilder mauiAppBuilder)
        {
            mauiAppBuilder.Services.AddSingleton<IReport, Report>();
            mauiAppBuilder.Services.AddSingleton<IDataInfo, DataInfo>();
            mauiAppBuilder.Services.AddSingleton<IConverter, Converter>();
            mauiAppBuilder.Services.AddSingleton<IEncrypter, Encrypter>();
            mauiAppBuilder.Services.AddSingleton<IDecrypter, Decrypter>();
            mauiAppBuilder.Services.AddSingleton<INavigator, Navigator>();
            mauiAppBuilder.Services.AddSingleton<ILocalTable, LocalDatabase>();
            mauiAppBuilder.Services.AddSingleton<IDebugService, DebugService>();
            mauiAppBuilder.Services.AddSingleton<IToastService, ToastService>();
            // The existing MopupService.Instance is registered rather than a type. The container
            // hands out that same static instance and, because it did not create it, does not
            // dispose it.
            mauiAppBuilder.Services.AddSingleton<IPopupNavigation>(MopupService.Instance);
            mauiAppBuilder.Services.AddSingleton<IStoercodeApi, StoercodeApi>();
            mauiAppBuilder.Services.AddSingleton<IAppConstants, AppConstants>();
            mauiAppBuilder.Services.AddSingleton<IDialogHelper, DialogHelper>();
            mauiAppBuilder.Services.AddSingleton<IRemoteTable, RemoteDatabase>();
            mauiAppBuilder.Services.AddSingleton<ISyncProcess, SyncProcessHelper>();
            mauiAppBuilder.Services.AddSingleton<ILoadingService, LoadingService>();
            mauiAppBuilder.Services.AddSingleton<IFavoriteHelper, FavoriteHelper>();
            mauiAppBuilder.Services.AddSingleton<INavigationInfo, NavigationInfo>();
            mauiAppBuilder.Services.AddSingleton<INavigationState, NavigationState>();
            mauiAppBuilder.Services.AddSingleton<ISecurityService, SecurityService>();
            mauiAppBuilder.Services.AddSingleton<ILogicController, LogicController>();
            mauiAppBuilder.Services.AddSingleton<IStringExtensions, StringExtensions>();
            mauiAppBuilder.Services.AddSingleton<IDeviceIdentifier, Droid.DeviceIdentifier>();
            mauiAppBuilder.Services.AddSingleton<IWartungsplanInfo, WartungsplanInfo>();
            // This is a separate AddSingleton, so IAuthenficationServer gets its own
            // RemoteDatabase instance, distinct from the one behind IRemoteTable. Instance state
            // set through one interface is not seen through the other.
            mauiAppBuilder.Services.AddSingleton<IAuthenficationServer, RemoteDatabase>();
            mauiAppBuilder.Services.AddSingleton<IOfflineModeHelper, OfflineModeHelper>();
            mauiAppBuilder.Services.AddSingleton<IDisplayAlertHelper, DisplayAlertHelper>();
            mauiAppBuilder.Services.AddSingleton<IUpdateController, UpdatePageController>();
            mauiAppBuilder.Services.AddSingleton<ICameraPicture, CameraPictureController>();
            mauiAppBuilder.Services.AddSingleton<IDatabaseConnection, DatabaseConnection>();
            mauiAppBuilder.Services.AddSingleton<IIOSSaveSpaceHelper, IOSSaveSpaceHelper>();
            mauiAppBuilder.Services.AddSingleton<IConnectivityService>(new ConnectivityService(new Uri(new Uri(new AppConstants().Get_REQUEST_URI()), "generate_204").ToString()));
            mauiAppBuilder.Services.AddSingleton<IRecorderPlayer, RecorderPlayerController>();
            mauiAppBuilder.Services.AddSingleton<IBreadCrumbConverter, BreadCrumbConverter>();
            mauiAppBuilder.Services.AddSingleton<IOrientationDevice, DeviceOrientationService>();
            mauiAppBuilder.Services.AddSingleton<IMaxHeightWindthHelper, MaxHeightWindthHelper>();
            // The factory forwards to the concrete MainTemplateViewModel singleton, so the
            // interface and the concrete type resolve to one shared instance. A plain type mapping
            // would create a second, separate view model.
            mauiAppBuilder.Services.AddSingleton<IMainTemplateViewModel>(services => services.GetRequiredService<MainTemplateViewModel>());
            mauiAppBuilder.Services.AddSingleton<IAlphanumComparatorFast, AlphanumComparatorFast>();
            return mauiAppBuilder;
        }

        public static MauiAppBuilder RegisterViews(this MauiAppBuilder mauiAppBuilder)
        {
            mauiAppBuilder.Services.AddSingleton<App>();
            // Views are singletons as well, so each resolution of a page returns the same instance
            // with whatever state was set on it earlier.
            mauiAppBuilder.Services.AddSingleton<CircularProgressBarPage>();
            mauiAppBuilder.Services.AddSingleton<AdditionalDocumentPage>();
            mauiAppBuilder.Services.AddSingleton<AdvancedListView>();
            mauiAppBuilder.Services.AddSingleton<CodesPage>();
            mauiAppBuilder.Services.AddSingleton<DataItemDetailPage>();
            mauiAppBuilder.Services.AddSingleton<ErrorcodePage>();
            mauiAppBuilder.Services.AddSingleton<FavoritenPage>();
            mauiAppBuilder.Services.AddSingleton<ImprintPage>();
            mauiAppBuilder.Services.AddSingleton<LoginPage>();
            mauiAppBuilder.Services.AddSingleton<MenuPage>();
            mauiAppBuilder.Services.AddSingleton<PopupMenuPage>();
            mauiAppBuilder.Services.AddSingleton<LoadingPopupPage>();
            mauiAppBuilder.Services.AddSingleton<SearchResultPage>();
            mauiAppBuilder.Services.AddSingleton<WartungsplanObjectPage>();
            mauiAppBuilder.Services.AddSingleton<WartungsplanPage>();
            mauiAppBuilder.Services.AddSingleton<UpdatePage>();
            mauiAppBuilder.Services.AddSingleton<StartupPage>();
            mauiAppBuilder.Services.AddSingleton<NavigationElementPage>();
            mauiAppBuilder.Services.AddSingleton<ResetPasswordPage>();
            return mauiAppBuilder;
        }
        #endregion
    }
}
