/*
 * Intercepts link navigation in a WebView and sends phone, mail and web links to the device
 * instead, each after a confirmation dialog. Setting the attached AttachBehavior property to true
 * adds one instance of the behavior to the web view, and setting it to false removes it. Attaching
 * subscribes OnNavigating to the web view's Navigating event, and detaching unsubscribes it.
 * OnNavigating cancels matching navigations, asks the user, then calls Launcher, Email or Browser.
 * Any exception is logged rather than rethrown.
 */
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI;

/// <summary>
///     Lets the detail page's web view hand phone, mail and web links to the device.
/// </summary>
public class WebviewNativeInteractionBehavior : Behavior<WebView>
{
    /// <summary>
    /// Each instance resolves its services once, when it is constructed.
    /// </summary>
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();

    /// <summary>
    ///     Set by the style WebViewNativeInteractionStyle: gives the web view its own behaviour.
    /// </summary>
    public static readonly BindableProperty AttachBehaviorProperty =
        BindableProperty.CreateAttached("AttachBehavior", typeof(bool), typeof(WebviewNativeInteractionBehavior), false, propertyChanged: OnAttachBehaviorChanged);

    public static bool GetAttachBehavior(BindableObject view) => (bool)view.GetValue(AttachBehaviorProperty);

    public static void SetAttachBehavior(BindableObject view, bool value) => view.SetValue(AttachBehaviorProperty, value);

    private static void OnAttachBehaviorChanged(BindableObject view, object oldValue, object newValue)
    {
        if (view is not WebView webView)
        {
            return;
        }
        // Looking up an existing instance first keeps a repeated true from adding a second
        // handler, and lets false find the one to remove.
        var behavior = webView.Behaviors.FirstOrDefault(b => b is WebviewNativeInteractionBehavior);
        if ((bool)newValue && behavior == null)
        {
            webView.Behaviors.Add(new WebviewNativeInteractionBehavior());
        }
        else if (!(bool)newValue && behavior != null)
        {
            webView.Behaviors.Remove(behavior);
        }
    }

    protected override void OnAttachedTo(WebView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.Navigating += OnNavigating;
    }

    protected override void OnDetachingFrom(WebView bindable)
    {
        // Unsubscribing stops a detached behavior from still cancelling the web view's
        // navigations.
        bindable.Navigating -= OnNavigating;
        base.OnDetachingFrom(bindable);
    }

    /// <summary>
    ///     Keeps tel:, mailto: and web links out of the web view and, after the user agrees, opens them with the phone,
    ///     the mail app or the browser.
    /// </summary>
    private async void OnNavigating(object sender, WebNavigatingEventArgs e)
    {
        // An async void handler has no caller that could observe an exception, so failures are
        // caught and logged here.
        try
        {
            if (e.Url.StartsWith("tel:", StringComparison.OrdinalIgnoreCase))
            {
                // Cancel must be set before the first await: the web view reads it once the
                // handler returns, which happens at that await.
                e.Cancel = true;
                string number = Uri.UnescapeDataString(e.Url[4..]);
                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_DO_CALL_TITLE(), number, _appConstants.Get_BTN_CALL(), _appConstants.Get_BTN_CANCEL()))
                {
                    await Launcher.Default.OpenAsync(new Uri(e.Url));
                }
            }
            else if (e.Url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
            {
                e.Cancel = true;
                // Skips the 7 characters of "mailto:" and drops any query, so "mailto:x?subject=y"
                // yields "x".
                string address = Uri.UnescapeDataString(e.Url[7..].Split('?')[0]);
                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_SEND_MAIL_TITLE(), address, _appConstants.Get_BTN_EMAIL(), _appConstants.Get_BTN_CANCEL()))
                {
                    await Email.Default.ComposeAsync(new EmailMessage { To = [address] });
                }
            }
            else if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                // The "http" prefix also matches "https". URLs with any other scheme fall through
                // and the web view loads them itself.
                e.Cancel = true;
                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_WEB_VIEW_LINK_TITLE(), _appConstants.Get_WEB_VIEW_LINK_MESSAGE(), _appConstants.Get_BTN_OPEN(), _appConstants.Get_BTN_CANCEL()))
                {
                    await Browser.Default.OpenAsync(new Uri(e.Url));
                }
            }
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(WebviewNativeInteractionBehavior));
        }
    }
}
