/*
 * Applies Pruefung<Artikel> unchanged, exposed through IArtikelPruefung.
 */
namespace GlobaleDefinitionen
{
    public class ArtikelPruefung : Pruefung<Artikel>, IArtikelPruefung
    {
    }
}
