// A namespace MpaPreismodulArtikelMapper imports and uses no type of; declared so that its using
// directive resolves.
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend
{
}
