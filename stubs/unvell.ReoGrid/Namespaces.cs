// Stand-in for unvell.ReoGrid namespaces that the program imports but uses nothing from.
namespace unvell.ReoGrid.CellTypes { internal static class NamespaceMarker { } }
namespace unvell.ReoGrid.DataFormat { internal static class NamespaceMarker { } }
namespace unvell.ReoGrid.Interaction { internal static class NamespaceMarker { } }
namespace unvell.ReoGrid.Rendering { internal static class NamespaceMarker { } }
namespace unvell.ReoGrid.Print { internal static class NamespaceMarker { } }
namespace unvell.ReoGrid.Actions { internal static class NamespaceMarker { } }
