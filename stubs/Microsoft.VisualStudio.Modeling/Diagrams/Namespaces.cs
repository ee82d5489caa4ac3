// Stand-in for the DSL modeling SDK (not served by any registry): namespaces of the diagram and design layers that the
// callers import (with using aliases) but whose types they do not use. A namespace needs one type to be importable.
namespace Microsoft.VisualStudio.Modeling.Diagrams.Design
{
	internal static class NamespaceMarker { }
}

namespace Microsoft.VisualStudio.Modeling.Design.Serialization
{
	internal static class NamespaceMarker { }
}
