// Stands in for Java.Lang.Object of Mono.Android: the base of every Java-backed object.
using Android.Runtime;

namespace Java.Lang;

/// <summary>
/// Base of the platform's objects.
/// </summary>
public class Object : IJavaObject
{
}
