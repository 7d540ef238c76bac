namespace Stoercode.GUI;

/// <summary>
///     Lets the detail page's web view hand phone, mail and web links to the device.
/// </summary>
public class WebviewNativeInteractionBehavior : Behavior<WebView>
{
}
