// Stands in for Android.Content.IDialogInterface and IDialogInterfaceOnClickListener of Mono.Android.
using Android.Runtime;

namespace Android.Content;

/// <summary>
/// A dialog shown by the platform.
/// </summary>
public interface IDialogInterface : IJavaObject
{
}

/// <summary>
/// Called when a button of a dialog is clicked.
/// </summary>
public interface IDialogInterfaceOnClickListener : IJavaObject
{
    /// <summary>
    /// The button <paramref name="which"/> of <paramref name="dialog"/> was clicked.
    /// </summary>
    void OnClick(IDialogInterface? dialog, int which);
}
