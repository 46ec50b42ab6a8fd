// Part of the host stand-in: host namespaces that the add-in imports but calls nothing from. Each
// holds one internal marker so that the namespace exists.
namespace SpaceClaim.Api.V22.Guide { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Commands { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Scripting { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Snap { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Interop.Sds { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Interop.Gem { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Graphics.Filled { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Graphics.Tubes { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Geometry.SpaceFrame { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Geometry.Primitives { internal static class NamespaceMarker { } }
namespace SpaceClaim.Api.V22.Modeler.AutomaticRepair { internal static class NamespaceMarker { } }
namespace SpaceClaim.Serialization { internal static class NamespaceMarker { } }
