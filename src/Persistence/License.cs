/*
 * Declares an empty License class that has only a parameterless constructor.
 */
using Acr.UserDialogs;
using Microsoft.Maui.Controls;

namespace Stoercode.Persistence
{
    public class License
    {
        public License() { }        
    }
}
