/*
 * On construction, loads the navigation elements queried with Id 0, sorted by SortOrder. It then
 * toggles the Favorit flag of a tapped element: it updates the given list, writes the new value to
 * the local table and broadcasts the change. The tapped object is read by reflection, so any
 * object with ParentId, Id and Favorit properties is accepted.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Shapes;
using Stoercode.API;
using Stoercode.Datatypes;

namespace Stoercode.Logic.HelperClasses
{
    public partial class FavoriteHelper : IFavoriteHelper
    {
        /// <summary>
        /// This list is filled only during construction, and GetHerstellerList returns this same
        /// instance.
        /// </summary>
        private ObservableCollection<NavigationElement> _herstellerListe = new ObservableCollection<NavigationElement>();
        private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();

        public FavoriteHelper()
        {
            Init();
        }

        public void SetFavoritList(object obj, ObservableCollection<NavigationElement> herstellerListe)
        {
            try
            {
                // Only objects whose ParentId reads as "0" are handled; others are ignored. If a
                // property is missing, the reflection call throws, and the catch below logs it.
                if (obj.GetType().GetProperty("ParentId").GetValue(obj).ToString() == "0")
                {
                    string idString = obj.GetType().GetProperty("Id").GetValue(obj).ToString();
                    string faveString = obj.GetType().GetProperty("Favorit").GetValue(obj).ToString();

                    // An Id above 32767 throws OverflowException here, which is caught and logged.
                    short id = Convert.ToInt16(idString);

                    bool itemFavoriteValue = bool.Parse(faveString);
                    // The flag is inverted: a tapped item showing "False" becomes true.
                    itemFavoriteValue = !itemFavoriteValue;

                    // The items are copied first because herstellerListe is cleared below, before
                    // it is refilled.
                    var list = new List<NavigationElement>(herstellerListe)
                        .ToList();
                    var navElement = list.FirstOrDefault(i => i.Id == id);
                    // The elements are shared between the copy and the original list, so this one
                    // change is what the refilled list shows.
                    navElement.Favorit = itemFavoriteValue;

                    var sortedList = list.OrderBy(x => x.SortOrder).ToList();

                    // Clearing and re-adding raises change notifications on the collection and
                    // leaves it ordered by SortOrder.
                    herstellerListe.Clear();
                    sortedList.ForEach(herstellerListe.Add);

                    _databaseConnection.GetLocalTable().UpdateFavorit(id, itemFavoriteValue);

                    // The message payload looks like "12|True": the id and the new flag value.
                    string args = string.Format("{0}|{1}", id, itemFavoriteValue);
                    Microsoft.Maui.Controls.MessagingCenter.Send<FavoriteHelper, string>(this, "FavoritItemsChanged", args);
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SetFavoritList");
            }
        }

        public ObservableCollection<NavigationElement> GetHerstellerList()
        {
            return _herstellerListe;
        }

        private void Init()
        {
            InitializeRoutine();
        }

        private void InitializeRoutine()
        {
            GetHerstellerData();
        }

        private void GetHerstellerData()
        {
            _herstellerListe.Clear();
            // The element with Id 0 is passed as the parent for the query, and the result is
            // sorted before being added.
            _databaseConnection.GetLocalTable().GetNavigationElements(new NavigationElement { Id = 0 })
                .OrderBy(x => x.SortOrder).ToList().ForEach(_herstellerListe.Add);
        }
    }
}
