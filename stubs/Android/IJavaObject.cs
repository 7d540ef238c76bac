// Stands in for Android.Runtime.IJavaObject of Mono.Android: what every Java-backed object implements.
namespace Android.Runtime;

/// <summary>
/// Implemented by the platform's objects.
/// </summary>
public interface IJavaObject
{
}
