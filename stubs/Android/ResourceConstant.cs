// Stands in for _Microsoft.Android.Resource.Designer.ResourceConstant, the base that the Android build gives the app's Resource class.
namespace _Microsoft.Android.Resource.Designer;

/// <summary>
/// Base of the app's resource constants.
/// </summary>
public class ResourceConstant
{
}
