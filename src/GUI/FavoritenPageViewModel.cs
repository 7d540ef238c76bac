/*
 * Shows the manufacturer list from the favourite helper and hands every tap to it with the whole
 * shown list. The page clears the selection after each tap, so a second tap on the same entry
 * raises the change again, while the null that the clearing sets is ignored here.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI;

/// <summary>
/// The manufacturers; a tap marks one as favourite or takes the mark off.
/// </summary>
public partial class FavoritenPageViewModel : BaseViewModel
{
    readonly IFavoriteHelper _favoriteHelper = ServiceHelper.GetService<IFavoriteHelper>();

    [ObservableProperty]
    ObservableCollection<NavigationElement> items;

    [ObservableProperty]
    object selectedItem;

    /// <summary>
    /// Fixed false values that hide the header's search and menu buttons and the badge on this
    /// page.
    /// </summary>
    public bool SearchButtonVisibility => false;
    public bool MenuButtonVisibility => false;
    public bool BadgeVisibility => false;

    public FavoritenPageViewModel()
    {
        Items = _favoriteHelper.GetHerstellerList();
    }

    partial void OnSelectedItemChanged(object value)
    {
        if (value == null)
            return;

        _favoriteHelper.SetFavoritList(value, Items);
    }
}
