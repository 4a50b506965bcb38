// Namespaces the return mappers import without using a type of them in this library.
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend { }
namespace ElvoNex.Tools.Extensions { }
namespace ElvoNex.Tools.Helfer { }
namespace GlobaleDefinitionen.Enumerationen.Backend { }
namespace ProWinTools { }
