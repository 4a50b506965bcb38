using System.Collections.Generic;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Schnittstelle für den AenderungsAusfuehrer. Mit diesem Objekt werden die SQL Statements erstellt und ausgeführt,
    /// wenn eine Änderung am Artikel gemacht wird. 
    /// </summary>
    public interface IAenderungsAusfuehrer
    {
        /// <summary>
        /// Must be called before Aendere so that the executor has a database access to work on.
        /// </summary>
        void Initialisiere(IDbZugriff dbZugriff);

        /// <summary>
        /// Applies the list of changes to the article keyAgru with variant keyAaus, and reports the
        /// outcome through the returned FehlerObjekt.
        /// </summary>
        global::GlobaleDefinitionen.FehlerObjekt Aendere(global::GlobaleDefinitionen.ServerParameter parameter, int keyAgru, 
            byte keyAaus, IList<Aenderung> aenderungen, AenderungsInfo info);
    }
}
