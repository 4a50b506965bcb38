// Namespaces the files import (MpaPreismodulArtikelMapper, PmvkMapper) whose types these files do
// not use; declared so that their using directives resolve.
namespace ElvoNex.Tools
{
}

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend
{
}

namespace GlobaleDefinitionen.WebService
{
}
