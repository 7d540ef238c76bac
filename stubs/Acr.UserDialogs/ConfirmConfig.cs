// Stands in for Acr.UserDialogs.ConfirmConfig of the Acr.UserDialogs library: the texts of a yes/no question.
namespace Acr.UserDialogs;

/// <summary>
/// The texts of a question the user answers with yes or no.
/// </summary>
public class ConfirmConfig
{
    /// <summary>
    /// The dialog's title.
    /// </summary>
    public string? Title { get; set; }

    /// <summary>
    /// The question.
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    /// Text of the button that answers yes.
    /// </summary>
    public string OkText { get; set; } = "Ok";

    /// <summary>
    /// Text of the button that answers no.
    /// </summary>
    public string CancelText { get; set; } = "Cancel";
}
