/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: the game imports these two
 * namespaces but calls nothing in them, so each only needs to exist.
 */
namespace Microsoft.Xna.Framework.Net
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Xna.Framework.Media
{
    internal static class NamespaceMarker
    {
    }
}
