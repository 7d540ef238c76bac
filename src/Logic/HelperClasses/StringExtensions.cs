/*
 * Maps a filter name to its configured filter value. Exactly "STOERCODE" yields the fault-code
 * filter from the app constants, and every other string yields the device filter.
 */
using Stoercode.API;
using Stoercode.Datatypes;

namespace Stoercode.Logic.HelperClasses
{
    public class StringExtensions : IStringExtensions
    {

        private readonly IAppConstants _appConstants;

        public StringExtensions(IAppConstants appConstants)
        {
            _appConstants = appConstants;
        }

        public string EnumValue(string filter)
        {
            string filterValue = "";
            // The comparison is case-sensitive and ordinal, so "stoercode" or an empty string
            // selects GERAET. A null filter throws NullReferenceException before any lookup.
            switch (filter.Equals("STOERCODE") ? SystemDevice.STOERCODE : SystemDevice.GERAET)
            {
                case SystemDevice.STOERCODE:

                    filterValue = _appConstants.Get_FILTER_STOERCODE();
                    break;

                case SystemDevice.GERAET:

                    filterValue = _appConstants.Get_FILTER_GERAET();
                    break;

            }

            return filterValue;
        }

    }
}
