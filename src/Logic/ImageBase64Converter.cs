/*
 * Provides MAUI IValueConverter classes that turn bound values into images, visibility flags,
 * colors and text for XAML bindings. The two picture converters open the local SQLite database at
 * the path from IAppConstants and look up CategoryPictures rows; their services are resolved
 * through ServiceHelper when each converter is constructed. The Visible* converters strip NUL
 * characters and compare what is left with a control type name. The JSON converters wrap the bound
 * string as {"step": ...}, scan the array for the first element whose type and name contain given
 * substrings, and return its val. Most ConvertBack methods throw; the rest return fixed values,
 * except IntEnumConverter, which converts back.
 */
using SQLite;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace Stoercode.Logic;

    public class ImageBase64Converter : IValueConverter
    {
        /// <summary>
        /// Resolved once per converter instance by the field initializers, while the database path
        /// is fetched again on every Convert call.
        /// </summary>
        private readonly IFileHelper _fileHelper = ServiceHelper.GetService<IFileHelper>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value makes this cast throw before any try block, so the exception
            // reaches the binding.
            string imageName = (string)value;
            using SQLiteConnection connection = new SQLiteConnection(_fileHelper.GetLocalFilePath(_appConstants.Get_LOCAL_FILEPATH_TO_STOERCODE_DB()));

            var r_string = "";
            try
            {
                // Picks the first row whose Icon equals the name. When no row exists or its Base64
                // is null, the default image constant is used, and any query failure falls back to
                // the same default in the catch below.
                r_string = connection.Table<CategoryPictures>().FirstOrDefault(x => x.Icon == imageName)?.Base64 ??
                                  _appConstants.Get_DEFAULT_IMAGE_NOT_CONVERTED();
			}
            catch (Exception exception)
            {
                DebugLogger.LogException(exception, GetType().Name);
                r_string = _appConstants.Get_DEFAULT_IMAGE_NOT_CONVERTED();
            }

			// Decoding has its own try so that a malformed Base64 string, whether from the table
			// or the default, is logged and yields null instead of throwing.
			try
            {
                var imageBytes = System.Convert.FromBase64String(r_string);
#pragma warning disable CA1416
                // The byte array is captured once; each time the image source calls the factory it
                // gets a fresh MemoryStream over those same bytes.
                return ImageSource.FromStream(() => new MemoryStream(imageBytes));
#pragma warning restore CA1416
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, GetType().Name + " Base64 Fehler");
                return null;
            }
        }

        /// <summary>
        /// Converting an ImageSource back into a name is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Returns a bool that is true unless picture data is found for the bound name: an empty name,
    /// a failed lookup or an empty Base64 all give true.
    /// </summary>
    public class VisibleConverter : IValueConverter
    {
        private readonly IFileHelper _fileHelper = ServiceHelper.GetService<IFileHelper>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imageName = (string)value;
			// Starts as true; every path that cannot confirm picture data leaves it true.
			var r_bool = true;

            // An empty name returns before the database is opened; a null name does not match here
            // and goes on to the lookup.
            if (imageName == "")
            {
                return r_bool;
            }

			using SQLiteConnection connection = new SQLiteConnection(_fileHelper.GetLocalFilePath(_appConstants.Get_LOCAL_FILEPATH_TO_STOERCODE_DB()), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, true);

			try
            {
                // Get fetches by primary key, not by the Icon column that ImageBase64Converter
                // matches on, and throws when no row has that key, which the catch turns into
                // true. A null Base64 is not equal to "" and so yields false.
                if (connection.Get<CategoryPictures>(imageName).Base64 != "")
                {
                    r_bool = false;
				}
				else
                {
                    r_bool = true;
				}

			}
			catch (Exception exception)
            {
                // Logged under the fixed tag ImageBase64Converter rather than this type's name.
                DebugLogger.LogException(exception, "ImageBase64Converter");
                r_bool = true; 
			}

			return r_bool;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

public class FavoritColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
		// bool.Parse accepts "True" or "False" in any letter case; any other text throws
		// FormatException and a null value throws NullReferenceException from ToString, neither
		// caught here.
		if (bool.Parse(value.ToString()))
			return Color.FromArgb("#e3e3e3");

        return Colors.Transparent;
	}

	/// <summary>
	/// Always Transparent whatever the input, so the original boolean cannot be recovered.
	/// </summary>
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
		return Colors.Transparent;
	}
}

public class EnableDisableConverter : IValueConverter
{
	private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
		// Ignores the bound value and parameter; the result reflects the navigation state only at
		// the moment the binding calls Convert, so a later change shows up only after the bound
		// value changes again.
		return _navigationInfo.IsEnabled();
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Always false.
		return false;
	}
}

/// <summary>
/// Converter to highlight even objectes on list
/// </summary>
public class AlternatingHighlightColorConverter : IValueConverter
{
	/// <summary>
	/// The parameter must be the ListView itself; any other non-null object makes the cast throw.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var color = Colors.Transparent;

		// A null item or missing ListView yields White, not Transparent.
		if (value == null || parameter == null)
			return Colors.White;

		// The whole ItemsSource is copied and searched on every call, so each row costs one pass
		// over the list. IndexOf uses Equals, so equal items all get the index of the first one.
		var list = ((ListView)parameter).ItemsSource.Cast<object>().ToList();
		var index = list.IndexOf(value);

		// Index 0, 2 and 4 get LightGray while 1 and 3 stay Transparent; an item not found gives
		// -1, and -1 % 2 is -1, so it stays Transparent.
		if (index % 2 == 0)
		{
			color = Colors.LightGray; 
		}

		return color;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public partial class VisibleTextfield : IValueConverter
{
	/// <summary>
	/// Matches each NUL character so it can be removed before comparing.
	/// </summary>
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// Returns the strings "True" or "False", not bools. The comparison is exact and
	/// case-sensitive, so "Textfield" gives "False"; a null value makes Replace throw
	/// ArgumentNullException.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string visibleType = (string)value;

		var cleanValue = ReplaceZero().Replace(visibleType, "");

		if (cleanValue == "textfield")
			return "True";

		return "False";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public partial class VisibleIntegerfield : IValueConverter
{
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// Same pattern as VisibleTextfield, matching only "integerfield"; for example "integerfield"
	/// followed by NUL characters still gives "True".
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string visibleType = (string)value;

		var cleanValue = ReplaceZero().Replace(visibleType, "");

		if (cleanValue == "integerfield")
			return "True";

		return "False";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public partial class VisibleRangeslider : IValueConverter
{
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// Same pattern, giving "True" only for "rangeslider".
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
		 string visibleType = (string)value;

		var cleanValue = ReplaceZero().Replace(visibleType, "");

		if (cleanValue == "rangeslider")
			return "True";

		return "False";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public class StatusColorConverter : IValueConverter
{
	/// <summary>
	/// Gray by default, Green when the status contains "ok" and Red when it contains "falsch". Both
	/// tests run, so Red wins: "ok, falsch" gives Red. Substring matching means "Book" also gives
	/// Green.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string status = (string)value;

        Color c = Colors.Gray;

		// ToLower uses the current culture, and a null status throws here.
		if (status.ToLower().Contains("ok"))
			c = Colors.Green;

		if (status.ToLower().Contains("falsch"))
			c = Colors.Red;

		return c;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public partial class VisibleDropdown : IValueConverter
{
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// Gives "True" only for "dropdown" once NUL characters are removed.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string visibleType = (string)value;

		var cleanValue = ReplaceZero().Replace(visibleType, "");

		if (cleanValue == "dropdown")
			return "True";

		return "False";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public partial class VisibleHelpButton : IValueConverter
{
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// Inverse test: any text left after removing NUL characters gives "True", while an empty
	/// string or one made only of NUL characters gives "False".
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string visibleType = (string)value;

		var cleanValue = ReplaceZero().Replace(visibleType, "");

		if (cleanValue == "")
			return "False";

		return "True";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
public partial class VisibleHinweistext : IValueConverter
{
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// Gives "True" only for the exact lowercase "hinweistext".
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string visibleType = (string)value;

		var cleanValue = ReplaceZero().Replace(visibleType, "");

		if (cleanValue == "hinweistext")
			return "True";

		return "False";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public partial class CheckboxConverter : IValueConverter
{
	[GeneratedRegex(@"\0")]
	private static partial Regex ReplaceZero();

	/// <summary>
	/// The parameter has the form "id|mode", where mode is id, text or isvisible.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null parameter throws here and one without a "|" throws at vals[1]; both happen before
        // the try, so the exception reaches the binding.
        string[] vals = (parameter as string).Split('|');
		string controlValues = (string)value;

        var cleanValue = ReplaceZero().Replace(controlValues, "");

        var ID = vals[0];

		string retValue = "";
		var returnWhat = vals[1];

        try
        {
			// The bound string must be a JSON array of objects with type, name and val, and
			// wrapping it as {"step": ...} makes it a property. For example
			// [{"type":"text","name":"taskOptionCheckboxTitle","val":"A"}] yields "A". Invalid
			// JSON, or an element lacking type or name, throws and ends in the catch.
			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean(controlValues) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					// Contains matches substrings, so a type such as "textarea" also passes, and
					// the first matching name ends the scan.
					if (type.Contains("text"))
					{
						var val = name.GetProperty("name").ToString();
						if (val.Contains("taskOptionCheckboxTitle"))
						{
							retValue = name.GetProperty("val").ToString();
							break;
						}
					}
				}
			}

            // Reached only if parsing succeeded, this mode ignores the JSON and returns
            // "checkbox-" plus a number from 0 to 999 drawn afresh on each call, e.g.
            // "checkbox-417", so separate calls may repeat a number.
            if(returnWhat == "id")
            {
				Random random = new();
				int randomNumber = random.Next(0, 1000);
				return "checkbox-"+randomNumber.ToString();
			}

			if (returnWhat == "text")
				return retValue;

			if (returnWhat == "isvisible")
			{
				// A found title gives "True", none gives "False".
				if (retValue != "")
				return "True";
				
				return "False";
			}

		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		// An unknown mode or a caught exception returns the bool false, not a string.
		return false;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Throws and catches its own exception, so it only logs and returns false.
        try
        { 
            throw new NotImplementedException();
		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return false;
	}
}

public class MultiCheckboxConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// The parameter is "checkboxID|mode"; a missing "|" is caught inside the try and returns
		// false, but a null parameter still throws here.
		string[] vals = (parameter as string).Split('|');

		string retValue = "";
		try
		{
			var checkboxID = vals[0];
			var returnWhat = vals[1];

			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean(((string)value)) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					if (type.Contains("text"))
					{
						var val = name.GetProperty("name").ToString();
						// All three tests match substrings: an element is taken when its name
						// contains "taskOptionMulticheckbox", the id and "Text", so the id "1"
						// also matches a name built for id 12.
						if (val.Contains("taskOptionMulticheckbox"))
						{
							if (val.Contains(checkboxID))
							{
								if (val.Contains("Text"))
								{
									retValue = name.GetProperty("val").ToString();
									break;
								}
							}
						}
					}
				}
			}

			// Only the text and isvisible modes exist here; any other mode returns false.
			if (returnWhat == "text")
				return retValue;

			if (returnWhat == "isvisible")
			{
				if (retValue != "")
					return "True";

				return "False";
			}
		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return false;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Throws and catches its own exception, so it only logs and returns false.
		try
		{
			throw new NotImplementedException();
		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return false;
	}
}

public class RadioboxConverter : IValueConverter
{
	/// <summary>
	/// Same scan as MultiCheckboxConverter, but the prefix searched is the all-lowercase
	/// "taskoptionradiobox"; Contains is case-sensitive, so a name spelled "taskOptionRadiobox"
	/// does not match.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string[] vals = (parameter as string).Split('|');

		string retValue = "";
		try
		{
			var checkboxID = vals[0];
			var returnWhat = vals[1];

			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean((string)value) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					if (type.Contains("text"))
					{
						var val = name.GetProperty("name").ToString();
						if (val.Contains("taskoptionradiobox"))
						{
							if (val.Contains(checkboxID))
							{
								if (val.Contains("Text"))
								{
									retValue = name.GetProperty("val").ToString();
									break;
								}
							}
						}
					}
				}
			}

			if (returnWhat == "text")
				return retValue;

			if (returnWhat == "isvisible")
			{
				if (retValue != "")
					return "True";

				return "False";
			}
		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return false;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		try
		{
			throw new NotImplementedException();
		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return false;
	}
}

public class SliderConverter : IValueConverter
{
	/// <summary>
	/// Reads a slider bound from the JSON: the parameter "min", "max" or "step" selects the name
	/// taskOptionSliderFrom, taskOptionSliderTo or taskOptionSliderStep.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string numberVal = "";

        string paramterString = "";
        // A non-string parameter makes this cast throw. Any other string leaves the search text
        // empty, and every name contains "", so the first element whose type contains "number" is
        // used.
        if ((string)parameter == "min")
            paramterString = "taskOptionSliderFrom";

		if ((string)parameter == "max")
			paramterString = "taskOptionSliderTo";

		if ((string)parameter == "step")
			paramterString = "taskOptionSliderStep";

		try
		{
			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean((string)value) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					if (type.Contains("number"))
					{
						var val = name.GetProperty("name").ToString();
						if (val.Contains(paramterString))
						{
							numberVal = name.GetProperty("val").ToString();
							break;
						}
					}
				}
			}

			// Parsed with the invariant culture, so "2.5" gives 2.5. A missing or unparsable value
			// returns the int 0 rather than a double.
			if (System.Double.TryParse(numberVal, NumberStyles.Any, CultureInfo.InvariantCulture, out double result))
				return result;

			return 0;

		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return 0;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public class HinweisConverter : IValueConverter
{
	/// <summary>
	/// Returns the val of the first element whose type contains "textarea" and whose name contains
	/// "taskOptionHinweistext", or "" when nothing matches or parsing fails.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string text = "";

		try
		{
			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean((string)value) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					if (type.Contains("textarea"))
					{
						var val = name.GetProperty("name").ToString();
						if (val.Contains("taskOptionHinweistext"))
						{
							text = name.GetProperty("val").ToString();
							break;
						}
					}
				}
			}

			return text;

		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}

		return "";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public class StringCleaner : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Removes NUL characters; a null or empty value becomes an empty string.
		return StringConverter.Clean((string)value);
	}
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public class ObjectConverter : IValueConverter
{
	/// <summary>
	/// Looks up the element whose name contains "wpObjectTitle". The parameter "hint" returns its
	/// val, "isvisible" returns "True" or "False", and any other or non-string parameter returns
	/// the bool false.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string retValue = "";

		var returnWhat = parameter as string;


		try
		{
			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean((string)value) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					if (type.Contains("text"))
					{
						var val = name.GetProperty("name").ToString();
						if (val.Contains("wpObjectTitle"))
						{
							retValue = name.GetProperty("val").ToString();
							break;
						}
					}
				}
			}

			if (returnWhat == "hint")
				return retValue;

			if (returnWhat == "isvisible")
			{
				if(retValue != "")
					return "True";

				return "False";
			}
		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}


		return false;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public class EinheitConverter : IValueConverter
{
	/// <summary>
	/// Returns the val of the first text-type element whose name contains
	/// "taskOptionIntegerEinheit", or "" when nothing matches or parsing fails.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string text = "";

		try
		{
			JsonElement root = JsonDocument.Parse("{\"step\":" + StringConverter.Clean((string)value) + "}").RootElement;

			if (root.TryGetProperty("step", out JsonElement Names))
			{
				foreach (var name in Names.EnumerateArray())
				{
					var type = name.GetProperty("type").ToString();
					if (type.Contains("text"))
					{
						var val = name.GetProperty("name").ToString();
						if (val.Contains("taskOptionIntegerEinheit"))
						{
							text = name.GetProperty("val").ToString();
							break;
						}
					}
				}
			}

			return text;

		}
		catch (Exception exception)
		{
			DebugLogger.LogException(exception, GetType().Name);
		}


		return "";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

public class BadgetVisibleConverter : IValueConverter
{
	public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// The unboxing needs a boxed long, so an int or a null value throws. Values of 1 or more
		// give true; 0 and negatives give false.
		if ((long)value >= 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new System.NotImplementedException();
	}
}

public class IntEnumConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Diese Konvertierung wird verwendet, wenn Sie einen Enum-Wert
		// an regulär DataBindete Textfelder senden möchten.
		if (value is Enum)
		{
			// Unboxing an enum to int works only when its underlying type is int; an enum backed
			// by long or byte throws InvalidCastException here.
			return (int)value;
		}
		else
		{
			// Null and non-enum values both give 0.
			return 0;
		}
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is int)
		{
			// targetType must be an enum type or Enum.ToObject throws ArgumentException; 2 becomes
			// the enum value 2 even when no member is defined for it.
			return Enum.ToObject(targetType, value);
		}
		else
		{
			// Non-int input returns the int 0, not an enum value.
			return 0;
		}
	}
}
