using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Diese Klasse erstellt und führt die Statements für Existenz von Bestandsbuchungen aus, wenn
    /// an den Artikeln Änderungen gemacht werden.
    /// </summary>
    public interface IArtikelBestandsbuchungenErmittler
    {
        void Initialisiere(IDbZugriff dbZugriff);
        /// <summary>
        /// Requires Initialisiere to have been called first.
        /// </summary>
        bool GibtEsBestandbuchungenFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus);
    }
}
