/*
 * Holds icon glyphs as string constants, each one escaped character. Because they are const, the
 * values are inlined into calling code at compile time, so a changed value reaches another
 * assembly only once that assembly is recompiled.
 */
namespace Stoercode.Logic.HelperClasses
{
  public static class FontIcons
  {
    public const string Search = "\uf002";
    public const string Back = "\uf053";
    public const string CaretRight = "\uf0da";
    public const string ChevronDown = "\uf078";
    public const string Menu = "\uf0c9";
    public const string Hotline = "\uf2a0";
    public const string Zugang = "\uf084";
    /// <summary>
    /// Ersatzteil and Tools hold the same character, so both icons render identically; editing one
    /// leaves the other unchanged.
    /// </summary>
    public const string Ersatzteil = "\uf7d9";
    public const string Download = "\uf56d";
    public const string Meldung = "\uf071";
    public const string Feedback = "\uf27a";
    public const string Wartung = "\uf46d";
    public const string Share = "\uf1e0";
    public const string Löschen = "\uf1f8";
    public const string Aufnahme = "\uf111";
    public const string Stop = "\uf04d";
    public const string Wiedergabe = "\uf04b";
    public const string Senden = "\uf1d8";
    public const string Favorit = "\uf0b1";
    public const string FavoritMenu = "\uf552";
    /// <summary>
    /// EyeOpen and EyeClosed form a pair, so changing one glyph usually calls for checking the
    /// other.
    /// </summary>
    public const string EyeOpen = "\uf06e";
    public const string EyeClosed = "\uf070";
    public const string Repair = "\uf6e3";
    public const string DBCheck = "\uf2f1";
    public const string Beenden = "\uf35d";
    public const string Tools = "\uf7d9";
    public const string SettingsMenu = "\uf1de";
    public const string DownloadMenu = "\uf019";
    public const string UploadMenu = "\uf093";
    public const string LogoutMenu = "\uf011";
    public const string JumpToNext = "\uf050";
    public const string ButtonNext = "\uf054";
    public const string InfoMenu = "\uf05a";
    public const string Bug = "\uf188";
  }
}
