// Stand-in for Visual Studio's DSL modeling SDK: namespaces that the callers import but whose types they do not use.
// A namespace needs one type to be importable, so each gets an internal marker.
namespace Microsoft.VisualStudio.Modeling.Diagnostics
{
	internal static class NamespaceMarker { }
}

namespace Microsoft.VisualStudio.Modeling.Navigation
{
	internal static class NamespaceMarker { }
}
