/*
 * Wraps a .NET Action as an Android dialog click listener and runs it on every click, whatever the
 * dialog or button.
 */
using System;
using Android.Content;
using Java.Lang;

namespace Stoercode.Droid.Services;

internal class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
{
    readonly Action click;

    public DialogInterfaceOnClickListener(Action click)
    {
        this.click = click;
    }

    public void OnClick(IDialogInterface? dialog, int which)
    {
        click();
    }
}
