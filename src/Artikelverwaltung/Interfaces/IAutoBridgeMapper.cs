/*
 * Extends IDatenMapper for AutoBridge with AktualisiereBrik, which takes server parameters and an
 * int key and returns a Brik.
 */
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Interfaces {

    public interface IAutoBridgeMapper : IDatenMapper<AutoBridge> {

        global::GlobaleDefinitionen.Brik AktualisiereBrik(ServerParameter serverParameter, int keyBrik);
    }
}
