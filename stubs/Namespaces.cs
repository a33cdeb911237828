// Stand-in for namespaces that src/ names only in `using` lines (Network, ServicePack, TTEngine,
// Assets.Scripts.animal, Assets.Scripts.Automat.AI); their libraries are not part of this build.
// A namespace exists in C# only through a type, so each holds one empty placeholder.
namespace Network { internal static class NamespaceMarker { } }
namespace ServicePack { internal static class NamespaceMarker { } }
namespace TTEngine { internal static class NamespaceMarker { } }
namespace Assets.Scripts.animal { internal static class NamespaceMarker { } }
namespace Assets.Scripts.Automat.AI { internal static class NamespaceMarker { } }
