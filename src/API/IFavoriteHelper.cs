/*
 * SetFavoritList takes an object and a list, and GetHerstellerList returns a list; both may be
 * null, so callers must handle a null list.
 */
using Stoercode.Datatypes;
using System.Collections.ObjectModel;

#nullable enable
namespace Stoercode.API
{
    /// <summary>
    /// IFavoriteHelper
    /// </summary>
    public interface IFavoriteHelper
    {
        void SetFavoritList(object? obj, ObservableCollection<NavigationElement>? herstellerListe);
        ObservableCollection<NavigationElement>? GetHerstellerList();
    }
}
