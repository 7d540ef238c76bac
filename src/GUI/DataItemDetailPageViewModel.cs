/*
 * Holds a text for display by wrapping it between two HTML template parts from IAppConstants, and
 * keeps the raw text for sharing. Height, width and iOS spacing are computed once in the
 * constructor by helper services. The share command sends the breadcrumb string as title and
 * subject with a tag-free version of the text. Like the other commands, it is guarded by IsBusy
 * and logs failures instead of throwing.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI;

/// <summary>
///     Shows a fault code's or document's text (already decrypted by the page that opens it) in the app's HTML template.
/// </summary>
public partial class DataItemDetailPageViewModel : BaseViewModel
{
    #region Services
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
    private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
    private readonly IMaxHeightWindthHelper _maxHeightWindthHelper = ServiceHelper.GetService<IMaxHeightWindthHelper>();
    #endregion

    #region Properties
    [ObservableProperty]
    private string code;
    [ObservableProperty]
    private double calculatedHeight;
    [ObservableProperty]
    private double calculatedWidth;
    [ObservableProperty]
    private double iOSSaveSpace;

    /// <summary>
    /// Kept apart from Code so sharing works on the bare text without the template around it.
    /// </summary>
    private readonly string _content;
    #endregion

    #region Methods
    public DataItemDetailPageViewModel(string content)
    {
        _content = content;
        // Content is spliced in as is, so any HTML it holds is rendered as markup.
        Code = _appConstants.Get_HTML_TEMPLATE_FOR_INITIALISATION_OF_DATAITEMPAGE_PART_ONE() + content
            + _appConstants.Get_HTML_TEMPLATE_FOR_INITIALISATION_OF_DATAITEMPAGE_PART_TWO();
        // The same helper returns the height for true and the width for false.
        CalculatedHeight = _maxHeightWindthHelper.CalculateWidthHeight(true);
        CalculatedWidth = _maxHeightWindthHelper.CalculateWidthHeight(false);
        IOSSaveSpace = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(true);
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

    /// <summary>
    ///     Shares the walked path and the text without its HTML tags.
    /// </summary>
    [RelayCommand]
    private async Task ShareButtonAsync()
    {
        if (IsBusy)
        {
            return;
        }
        try
        {
            IsBusy = true;
            string title = _navigationInfo.GetBreadCrumpString();
            // Tags are replaced by a space, not removed, and whitespace runs are then collapsed
            // and trimmed: "<h3>A</h3><p>B  C</p>" becomes " A  B  C ", then " A B C ", then "A B
            // C". Entities such as "&amp;" are left as they are.
            await Share.Default.RequestAsync(new ShareTextRequest
            {
                Title = title,
                Subject = title,
                Text = Regex.Replace(Regex.Replace(_content, "<[^>]+>", " "), @"\s+", " ").Trim()
            });
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ShareButtonAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }
    #endregion
}
