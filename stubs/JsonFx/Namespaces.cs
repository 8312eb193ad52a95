// Stand-in for JsonFx: the namespaces JsonFx.Serialization and JsonFx.Serialization.Resolvers, written for this project.
// Two game files import them but use nothing from them. C# emits no namespace that holds no type, so each
// holds one tiny internal placeholder type to make the namespace exist.

namespace JsonFx.Serialization
{
    internal static class NamespaceMarker
    {
    }
}

namespace JsonFx.Serialization.Resolvers
{
    internal static class NamespaceMarker
    {
    }
}
