/*
 * Namespaces that scripts import but take nothing from; each needs one type to exist.
 */
namespace OBTAVEL { internal static class NamespaceMarker { } }
namespace OBTAVEL.HundredDays { internal static class NamespaceMarker { } }
namespace OBTAVEL_Prototype.UI { internal static class NamespaceMarker { } }
namespace OBTAVEL_Prototype.Analytics { internal static class NamespaceMarker { } }
