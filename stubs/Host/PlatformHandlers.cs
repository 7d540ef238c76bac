// Stands in for the phone's platform handlers: do-nothing handlers for the app, its window and each shown page, whose
// MauiContext answers the services a platform adds (alert, action sheet and prompt dialogs, the animation clock).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;

namespace Stoercode.Host;

/// <summary>
/// The services of a platform context: the app's own services, plus the dialog delegates MAUI's alert manager looks up by key
/// and an animation manager whose frames run on the UI thread.
/// </summary>
sealed class PlatformServices(IServiceProvider inner, AppHost host) : IServiceProvider, IKeyedServiceProvider
{
    internal const string DisplayAlertKey = "Microsoft.Maui.Controls.DisplayAlert";
    internal const string DisplayActionSheetKey = "Microsoft.Maui.Controls.DisplayActionSheet";
    internal const string DisplayPromptKey = "Microsoft.Maui.Controls.DisplayPrompt";

    public object? GetService(Type serviceType) =>
        serviceType == typeof(IAnimationManager) ? host.Animations : inner.GetService(serviceType);

    public object? GetKeyedService(Type serviceType, object? serviceKey)
    {
        switch (serviceKey)
        {
            case DisplayAlertKey when serviceType == typeof(Func<Page, AlertArguments, Task<bool>>):
                return (Func<Page, AlertArguments, Task<bool>>)host.Dialogs.ShowAlert;
            case DisplayActionSheetKey when serviceType == typeof(Func<Page, ActionSheetArguments, Task<string>>):
                return (Func<Page, ActionSheetArguments, Task<string>>)host.Dialogs.ShowActionSheet;
            case DisplayPromptKey when serviceType == typeof(Func<Page, PromptArguments, Task<string>>):
                return (Func<Page, PromptArguments, Task<string>>)host.Dialogs.ShowPrompt;
        }
        return (inner as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);
    }

    public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
        GetKeyedService(serviceType, serviceKey)
        ?? throw new InvalidOperationException($"No service for type '{serviceType}' has been registered with key '{serviceKey}'.");
}

/// <summary>A platform context (application or window scope).</summary>
sealed class PlatformContext(IServiceProvider services) : IMauiContext
{
    public IServiceProvider Services { get; } = services;

    public IMauiHandlersFactory Handlers => Services.GetRequiredService<IMauiHandlersFactory>();
}

/// <summary>What the phone's MauiApplication offers as <see cref="IPlatformApplication.Current"/>.</summary>
sealed class PlatformApplication(IServiceProvider services) : IPlatformApplication
{
    public IServiceProvider Services { get; } = services;

    public IApplication Application { get; set; } = null!;
}

/// <summary>A handler that draws nothing: it only ties an element to its platform context.</summary>
class PlatformElementHandler : IElementHandler
{
    public object? PlatformView { get; } = new();

    public IElement? VirtualView { get; private set; }

    public IMauiContext? MauiContext { get; private set; }

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

    public void SetVirtualView(IElement view) => VirtualView = view;

    public void UpdateValue(string property)
    {
    }

    public virtual void Invoke(string command, object? args = null)
    {
    }

    public void DisconnectHandler()
    {
        var view = VirtualView;
        VirtualView = null;
        if (view?.Handler == this)
            view.Handler = null;
    }
}

/// <summary>The window's handler.</summary>
sealed class PlatformWindowHandler : PlatformElementHandler, IWindowHandler
{
    IWindow IWindowHandler.VirtualView => (IWindow)((IElementHandler)this).VirtualView!;

    object IWindowHandler.PlatformView => PlatformView!;
}

/// <summary>
/// A shown page's handler. For a NavigationPage it plays the platform's navigation: the new top page gets its handler, and the
/// navigation is reported finished from the UI queue, as the phone does once its screen transition is done.
/// </summary>
sealed class PlatformPageHandler(AppHost host) : PlatformElementHandler, IViewHandler
{
    public bool HasContainer { get; set; }

    public object? ContainerView => null;

    IView? IViewHandler.VirtualView => VirtualView as IView;

    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;

    public void PlatformArrange(Rect frame)
    {
    }

    public override void Invoke(string command, object? args = null)
    {
        if (command == nameof(IStackNavigation.RequestNavigation) && args is NavigationRequest request && VirtualView is IStackNavigation navigation)
            host.OnNavigationRequested(navigation, request);
    }
}
