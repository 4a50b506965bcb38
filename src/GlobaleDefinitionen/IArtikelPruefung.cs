/*
 * Checks an Artikel and reports the findings in a FehlerObjekt, which is empty when none are
 * found.
 */
namespace GlobaleDefinitionen
{
    public interface IArtikelPruefung
    {
        FehlerObjekt Pruefe(Artikel artikel);
    }
}
