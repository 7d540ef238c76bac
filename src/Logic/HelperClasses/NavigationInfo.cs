/*
 * Holds the app's navigation state: the active element id, a page index, the last pressed button,
 * a loaded flag and a breadcrumb list. Page visits push fixed page names or free crumb strings.
 * Crumbs starting with "#:" form the visible trail, which GetBreadCrump filters and
 * GetBreadCrumpString joins for display. For an element reached by search, the trail is rebuilt
 * from the database by walking parent ids up from the active element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses;

public class NavigationInfo : INavigationInfo
{
    /// <summary>
    /// Mixes page names and "#:"-prefixed display crumbs in visit order. AddBreadCrump and
    /// RemoveBreadCrump hand back this same list, so callers see later changes.
    /// </summary>
    private readonly List<string> _breadcrump = new();
    /// <summary>
    /// Scratch list reused by both search methods: each clears and returns it, so a result is
    /// overwritten by the next call to either one.
    /// </summary>
    private readonly List<string> _breadcrumpFromSearch = new();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();

    private int _activeelementid;
    private int _index;
    private string _lastButton;
    private bool _isloaded;

    public int GetActiveElementID()
    {
        return _activeelementid;
    }

    public void SetActiveElementID(int value)
    {
        _activeelementid = value;
    }

    public int GetIndex()
    {
        return _index;
    }

    public void SetIndex(int value)
    {
        _index = value;
    }

    public bool GetIsLoaded()
    {
        return _isloaded;
    }

    public void SetIsLoaded(bool value)
    {
        _isloaded = value;
    }

    public string GetLastButton()
    {
        return _lastButton;
    }

    public void SetLastButton(string value)
    {
        _lastButton = value;
    }

    /// <summary>
    /// CanGoBack and IsEnabled are exact opposites: index 0 means no going back and enabled.
    /// </summary>
    public bool CanGoBack()
    {
        return _index == 0 ? false : true;
    }

    public bool IsEnabled()
    {
        return _index == 0 ? true : false;
    }

    /// <summary>
    /// Values without a case add nothing and return the list unchanged.
    /// </summary>
    public List<string> AddBreadCrump(INavigator.NavigatableViewModel viewmodel)
    {
        switch (viewmodel)
        {
            case INavigator.NavigatableViewModel.Codes:
                _breadcrump.Add("CodePage");
                break;

            case INavigator.NavigatableViewModel.Favoriten:
                _breadcrump.Add("FavoritenPage");
                break;

            case INavigator.NavigatableViewModel.Menu:
                _breadcrump.Add("MenuPage");
                break;

            case INavigator.NavigatableViewModel.Imprint:
                _breadcrump.Add("ImprintPage");
                break;

            case INavigator.NavigatableViewModel.AdditionalDocument:
                _breadcrump.Add("AdditionalDocumentPage");
                break;

            case INavigator.NavigatableViewModel.DataItemDetail:
                _breadcrump.Add("DataItemDetailPage");
                break;

            // pages that add no "#:" crumb still take one away on Back
            case INavigator.NavigatableViewModel.SearchResult:
                _breadcrump.Add("SearchResultPage");
                break;

            case INavigator.NavigatableViewModel.Debug:
                _breadcrump.Add("DebugPage");
                break;
        }

        return _breadcrump;
    }

    public List<string> AddBreadCrump(string crumb)
    {
        _breadcrump.Add(crumb);
        return _breadcrump;
    }

    /// <summary>
    /// Leaving a detail page also drops the "#:e&gt;" crumb right before it, so the error code it
    /// showed leaves the trail too. If the detail page was the only entry, Last() throws on the
    /// emptied list; the exception is logged and the empty list returned.
    /// </summary>
    public List<string> RemoveBreadCrump()
    {
        try
        {
            if (_breadcrump.Any())
            {
                if (_breadcrump.Last().Contains("DataItemDetailPage"))
                {
                    _breadcrump.RemoveAt(_breadcrump.Count - 1);

                    if (_breadcrump.Last().Contains("#:e>"))
                    {
                        _breadcrump.RemoveAt(_breadcrump.Count - 1);
                    }
                }
                else
                {
                    _breadcrump.RemoveAt(_breadcrump.Count - 1);
                }
            }
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
        }

        return _breadcrump;
    }

    public List<string> ResetBreadCrump()
    {
        try
        {
            // Resetting the trail also clears the active element, which the search-based trail
            // methods read.
            _breadcrump.Clear();
            SetActiveElementID(0);
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
        }

        return _breadcrump;
    }

    public IEnumerable<string> GetBreadCrump()
    {
        try
        {
            // Only "#:" crumbs are kept and page names are skipped. The result is a lazy filter
            // over the live list, evaluated on enumeration, so it reflects changes made after the
            // call.
            return _breadcrump.Where(stringToCheck => stringToCheck.StartsWith("#:"));
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
            return null;
        }
    }

    public IEnumerable<string> GetBreadCrumpFromSearch()
    {
        try
        {
            _breadcrumpFromSearch.Clear();

            // Starts with the error code, then climbs parents until an id of 0 or less. E.g. code
            // X under 7 under 3 builds ["#:e>X", "#:i>L7", "#:i>L3"], reversed to ["#:i>L3",
            // "#:i>L7", "#:e>X"], so the trail reads root first.
            var errorcode = _databaseConnection.GetLocalTable().GetErrorCodeElement(_activeelementid);
            _breadcrumpFromSearch.Add("#:e>" + errorcode);

            var parentID = _databaseConnection.GetLocalTable().GetParentIdErrorCodes(_activeelementid);
            while (parentID > 0)
            {
                var (nextParentId, label) = _databaseConnection.GetLocalTable().GetNavigationElement(parentID);
                parentID = nextParentId;
                _breadcrumpFromSearch.Add("#:i>" + label);
            }

            _breadcrumpFromSearch.Reverse();
            return _breadcrumpFromSearch;
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
            return null;
        }
    }

    public IEnumerable<string> GetBreadCrumpOnlyFromSearch()
    {
        try
        {
            _breadcrumpFromSearch.Clear();

            // Same parent walk, but without the error code and without prefixes, giving bare
            // labels root first.
            var parentID = _databaseConnection.GetLocalTable().GetParentIdErrorCodes(_activeelementid);
            while (parentID > 0)
            {
                var (nextParentId, label) = _databaseConnection.GetLocalTable().GetNavigationElement(parentID);
                parentID = nextParentId;
                _breadcrumpFromSearch.Add(label);
            }

            _breadcrumpFromSearch.Reverse();
            return _breadcrumpFromSearch;
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
            return null;
        }
    }

    public string GetBreadCrumpString()
    {
        // With "#:i>A" and "#:e>B" this builds "A - B - " before the trim and "A - B" after.
        var completeStr = "";
        try
        {
            foreach (var breadcrumpElement in GetBreadCrump())
            {
                completeStr += breadcrumpElement.Replace("#:i>", "").Replace("#:e>", "") + " - ";
            }

            // Drops the trailing separator. With no display crumbs the string is empty, the slice
            // throws, the exception is logged and "" is returned.
            completeStr = completeStr[..(completeStr.Length - 3)];
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
        }

        return completeStr;
    }
}
