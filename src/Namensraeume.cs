// Namespaces that files of src/ import without using a type of them in this library; declared so
// that their using directives resolve.
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend { }
namespace ElvoNex.Tools.Extensions { }
namespace ElvoNex.Tools.Helfer { }
namespace GlobaleDefinitionen.Enumerationen.Backend { }
namespace ProWinTools { }
namespace GlobaleDefinitionen.Extensions.ListExtensions { }
namespace Datenzugriff { }
namespace GlobaleDefinitionen.ANB { }
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.ExtensionMethoden { }
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Fehler { }
