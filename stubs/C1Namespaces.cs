// Stand-in for the ComponentOne namespaces C1.Win.C1FlexGrid.Util, C1.Util.Configuration and C1.Framework.
// The program's files only import them ("using") and take nothing from them; a namespace exists for
// "using" only when it holds a type, so each holds one empty internal marker.
namespace C1.Win.C1FlexGrid.Util
{
    internal static class NamespaceMarker { }
}

namespace C1.Util.Configuration
{
    internal static class NamespaceMarker { }
}

namespace C1.Framework
{
    internal static class NamespaceMarker { }
}
