/*
 * Lists the manuals of one navigation element, read once from the local table when the view model
 * is built. A selected entry has its content decrypted and is handed as text to the detail page.
 * The codes button leads to the codes page. Both paths share the IsBusy flag, so a tap that
 * arrives while a navigation is running is dropped, not queued.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI;

/// <summary>
///     The documents (manuals and other documents) of a device; a tap shows one in the detail page.
/// </summary>
public partial class AdditionalDocumentPageViewModel : BaseViewModel
{
    #region Services
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
    /// <summary>
    /// Field initialisers run before the constructor body, so these services are already resolved
    /// when the constructor reads the local table.
    /// </summary>
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    #endregion

    #region Properties
    [ObservableProperty]
    private ObservableCollection<IDataItem> items = [];
    [ObservableProperty]
    private IDataItem? selectedItem;
    [ObservableProperty]
    private double iOSSaveSpace;
    #endregion

    #region Methods
    public AdditionalDocumentPageViewModel(NavigationElement navigationElement)
    {
        // The list is a snapshot; manuals added later show up only when a new view model is built.
        Items = new ObservableCollection<IDataItem>(_databaseConnection.GetLocalTable().GetManuals(navigationElement));
        IOSSaveSpace = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(true);
    }

    /// <summary>
    ///     The page sets the selection back to null after each tap, which opens nothing.
    /// </summary>
    partial void OnSelectedItemChanged(IDataItem? value)
    {
        if (value != null)
        {
            // The change hook is synchronous, so the task is discarded here; OpenDocumentAsync
            // catches and logs its own exceptions, so none are lost unobserved.
            _ = OpenDocumentAsync(value);
        }
    }

    private async Task OpenDocumentAsync(IDataItem document)
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            // Decryption happens at tap time; if it throws, nothing is navigated and the exception
            // is only logged.
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.DataItemDetail, _securityService.Decrypt(document.Content));
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(OpenDocumentAsync));
        }
        finally
        {
            // Reset in finally so a failed decrypt or navigation does not leave the page locked as
            // busy.
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task CodesButtonAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Codes);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(CodesButtonAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }
    #endregion
}
