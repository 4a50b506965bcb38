// Namespaces that AnbPositionMapper imports and takes no type from; declared so that its using
// directives resolve.
namespace GlobaleDefinitionen.ANB
{
}

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.ExtensionMethoden
{
}

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Fehler
{
}
