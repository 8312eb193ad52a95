// Stand-in for TouchScript and UnityUtilLib: namespaces the game imports but uses nothing from, written for this project.
// C# emits no namespace that holds no type, so each holds one tiny internal placeholder type to make the
// namespace exist for the game's using directives.

namespace TouchScript
{
    internal static class NamespaceMarker
    {
    }
}

namespace TouchScript.Behaviors
{
    internal static class NamespaceMarker
    {
    }
}

namespace TouchScript.Gestures
{
    internal static class NamespaceMarker
    {
    }
}

namespace TouchScript.Gestures.Simple
{
    internal static class NamespaceMarker
    {
    }
}

namespace TouchScript.Layers
{
    internal static class NamespaceMarker
    {
    }
}

namespace TouchScript.Hit
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityUtilLib
{
    internal static class NamespaceMarker
    {
    }
}
