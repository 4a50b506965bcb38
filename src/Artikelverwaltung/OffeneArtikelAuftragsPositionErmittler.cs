/*
 * Declares a class implementing IOffeneArtikelAuftragsPositionErmittler that defines no members of
 * its own.
 */
using ElvoNex.GlobaleDefinitionen.Basis.Backend.Datenzugriff;

namespace ElvoNex.Datenzugriff.Artikelverwaltung
{
    public class OffeneArtikelAuftragsPositionErmittler : IOffeneArtikelAuftragsPositionErmittler
    {
    }
}
