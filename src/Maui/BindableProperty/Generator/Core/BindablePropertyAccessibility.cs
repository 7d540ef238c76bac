/*
 * Lists accessibility levels; Undefined comes first, so it is the enum's default value, 0.
 */
namespace Maui.BindableProperty.Generator.Core;

public enum BindablePropertyAccessibility
{
    Undefined,
    Private,
    ProtectedAndInternal,
    Protected,
    Internal,
    ProtectedOrInternal,
    Public,
}
