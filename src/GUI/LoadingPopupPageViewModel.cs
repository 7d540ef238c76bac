/*
 * Holds the popup's status text and dimming colour. It replaces the text with any string sent
 * under the shared key by the update controller or the menu view model.
 */
using Stoercode.Logic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Stoercode.GUI;

public partial class LoadingPopupPageViewModel : BaseViewModel
{
    [ObservableProperty]
    private string loadingText;

    [ObservableProperty]
    private Color backgroundColor;

    public void UnsubscribeAll()
    {
        // Each call must match its subscription's sender type and key, or that subscription stays
        // active.
        MessagingCenter.Unsubscribe<UpdatePageController, string>(this, "UpdateLoadingText");
        MessagingCenter.Unsubscribe<MenuPageViewModel, string>(this, "UpdateLoadingText");
    }

    public LoadingPopupPageViewModel(string loadingText)
    {
        Init(loadingText);
    }

    private void Init(string loadingText)
    {
        InitializeSubscriptions();
        InitializeParamerters(loadingText);
    }

    private void InitializeSubscriptions()
    {
        // The last message received sets the displayed text, whichever sender it came from.
        MessagingCenter.Subscribe<UpdatePageController, string>(this, "UpdateLoadingText", (sender, data) => LoadingText = data);
        MessagingCenter.Subscribe<MenuPageViewModel, string>(this, "UpdateLoadingText", (sender, data) => LoadingText = data);
    }

    private void InitializeParamerters(string loadingText)
    {
        LoadingText = loadingText;
        // Alpha 0x80 makes half-transparent black behind the box.
        BackgroundColor = Color.FromArgb("#80000000");
    }
}
