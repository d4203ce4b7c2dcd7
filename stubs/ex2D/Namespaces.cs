// Stands in for the ex2D sprite plugin's namespaces ex2D and ex2D.Detail. src/Enemy.cs imports them
// and uses nothing from them; a namespace exists only if it holds a type, hence the markers.

namespace ex2D {
	// Marker so that `using ex2D;` compiles.
	internal class NamespaceMarker {
	}
}

namespace ex2D.Detail {
	// Marker so that `using ex2D.Detail;` compiles.
	internal class NamespaceMarker {
	}
}
