/*
 * Declares the contract of a table mapper for element type T. After InitialisiereMapper binds it
 * to a database, it turns each record into a T through ErzeugeDatenObjektAus. It returns lists as
 * ObservableCollection, with or without filter criteria, and it writes or deletes single elements
 * or lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDatenMapper<T>
    {
        IAbfragenAusfuehrer Abfragen { get; set; }

        FehlerObjekt AktuelleFehlermeldungen { get; }

        void InitialisiereMapper(IDbZugriff dbZugriff);

        T ErzeugeDatenObjektAus(IDataRecord datensatz);

        ObservableCollection<T> HoleAlle(ServerParameter serverParameter);

        ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        ObservableCollection<T> HoleEinfacheListeFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        ObservableCollection<T> HoleAlleFuerFilterListenVerarbeitung(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        void Speichere(ServerParameter serverParameter, T element);

        void SpeichereListe(ServerParameter serverParameter, IList<T> elemente);

        void Loesche(ServerParameter serverParameter, T element);
    }
}
