// Stand-in for the namespace UnityEngine.SocialPlatforms: RoleUI.cs has `using UnityEngine.SocialPlatforms;` but uses
// none of its types. A namespace exists for C# only when some type is declared in it, hence this empty marker.
namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker { }
}
