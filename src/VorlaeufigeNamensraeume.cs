// Until the types of these namespaces are in the build (other areas), the usings of
// InbPositionBezeichnungenDatenErmittler.cs and InbPositionBezeichnungenFilterErsteller.cs need
// the namespaces to exist. This file can go once they do.
namespace ElvoNex.Tools { }
namespace GlobaleDefinitionen.WebService { }
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung { }
