/*
 * Drives the update screen's bindable state from messages sent by UpdatePageController.
 * Construction subscribes to nine named messages, sets the starting texts and iOS safe-area
 * margins, then starts the update routine through the injected controller. Each handler only
 * copies or scales its payload into an observable property, which raises change notification for
 * the page bindings. UnsubscribeAll must be called to detach these handlers, as the page does when
 * it disappears.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Stoercode.API;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using System;

namespace Stoercode.GUI;

public partial class UpdatePageViewModel : BaseViewModel
{
    #region BindingContextFields
	#region IOSSaveSpace
    [ObservableProperty]
    private double iOSSaveSpaceTop;

    [ObservableProperty]
    private double iOSSaveSpaceBottom;
    #endregion

    [ObservableProperty]
    private string textOfProgress;

	[ObservableProperty]
    private string currentActivity;

	[ObservableProperty]
	private double updateProgress;

	[ObservableProperty]
	private string updateText;

	[ObservableProperty]
	private string updateWarning;

	[ObservableProperty]
	private string step;

	[ObservableProperty]
    private double loop;

    [ObservableProperty]
    private int max;

    [ObservableProperty]
    private bool visible;

    [ObservableProperty]
    private bool indicatorVisible;
    #endregion

    #region Initialization
    #region Unsubscribe
	public void UnsubscribeAll()
	{
        // Each name, sender type and payload type must match its subscription exactly, or that
        // handler stays registered to this instance.
        MessagingCenter.Unsubscribe<UpdatePageController, int>(this, "SetDataLoop");
        MessagingCenter.Unsubscribe<UpdatePageController, int>(this, "SetDataMax");
        MessagingCenter.Unsubscribe<UpdatePageController, bool>(this, "SetDataVisible");
        MessagingCenter.Unsubscribe<UpdatePageController, bool>(this, "SetDataIndicatorVisible");
        MessagingCenter.Unsubscribe<UpdatePageController, bool>(this, "SetIndicatorVisible");
        MessagingCenter.Unsubscribe<UpdatePageController, string>(this, "SetCurrentActivity");
        MessagingCenter.Unsubscribe<UpdatePageController, double>(this, "SetProgressBarProgress");
        MessagingCenter.Unsubscribe<UpdatePageController, string>(this, "SetStep");
        MessagingCenter.Unsubscribe<UpdatePageController, string>(this, "UpdateLoadingText");
    }
    #endregion

    /// <summary>
    /// Field initializers resolve these services before the constructor body runs, so Init can
    /// already use them.
    /// </summary>
    private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
    private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
    
    public UpdatePageViewModel()
	{
        // Any exception from the init steps is only logged, so steps after the failing one are
        // skipped while the view model is still constructed.
        try
        {
            Init();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(UpdatePageViewModel));
        }
    }

    private void Init()
	{
        // Subscriptions come first so that messages published once the routine starts are not
        // missed.
        InitializeSubscriptions();
        InitializeParamerters();
        InitializeRoutine();
    }

	private void InitializeSubscriptions()
	{
        MessagingCenter.Subscribe<UpdatePageController, int>(this, "SetDataLoop", (sender,data) =>
        {
            // The payload is a whole-number percent scaled to a fraction, for example 50 becomes
            // 0.5.
            Loop = data * 0.01;
        });
        MessagingCenter.Subscribe<UpdatePageController, int>(this, "SetDataMax", (sender, data) =>
        {
            Max = data;
        });
        MessagingCenter.Subscribe<UpdatePageController, bool>(this, "SetDataVisible", (sender, data) =>
        {
            Visible = data;
        });
        MessagingCenter.Subscribe<UpdatePageController, bool>(this, "SetDataIndicatorVisible", (sender, data) =>
        {
            IndicatorVisible = data;
        });
        // This has the same effect as SetDataIndicatorVisible, so either message name toggles the
        // indicator.
        MessagingCenter.Subscribe<UpdatePageController, bool>(this, "SetIndicatorVisible", (sender, data) =>
        {
            IndicatorVisible = data;
        });
        MessagingCenter.Subscribe<UpdatePageController, string>(this, "SetCurrentActivity", (sender, data) =>
        {
            CurrentActivity = data;
        });
        MessagingCenter.Subscribe<UpdatePageController, double>(this, "SetProgressBarProgress", (sender, data) =>
        {
            // A payload of 42 gives UpdateProgress 0.42 and UpdateText "42 %".
            UpdateProgress = data * 0.01;
            UpdateText = data.ToString() + " %";
        });
        MessagingCenter.Subscribe<UpdatePageController, string>(this, "SetStep", (sender, data) =>
        {
            Step = data;

        });
        MessagingCenter.Subscribe<UpdatePageController, string>(this, "UpdateLoadingText", (sender, data) =>
        {
            TextOfProgress = data;

        });
    }

    private void InitializeParamerters()
    {
        CurrentActivity = "Bereite Update vor...";
        UpdateWarning = "Seite nicht verlassen!";
        // These starting values match the zero state the progress handler would produce before any
        // message arrives.
        UpdateProgress = 0;
        UpdateText = "0 %";
        IndicatorVisible = false;
        TextOfProgress = "0% geladen";
        CalculateIOSSaveSpace();
    }

    private void InitializeRoutine()
    {
        _updateController.UpdateRoutine(true);
    }
    #endregion

    #region UserInteractions

    #endregion

    #region HelperMethods

	private void CalculateIOSSaveSpace()
	{
		// The same helper is queried twice, with false giving the top margin and true the bottom.
		IOSSaveSpaceTop = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(false);
		IOSSaveSpaceBottom = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(true);
	}
    #endregion
}
