/*
 * ErmittleFuer takes the server parameters and a list of InbPosition and returns nothing. The
 * interface exposes data only through settable collections of Fili, Pers, Kass, Mwst, Mwkz, Kund
 * and Kabk, and through AktuelleFehlermeldungen.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IInbPositionBezeichnungenDatenErmittler
    {
        ObservableCollection<Fili> Filialen { get; set; }
        ObservableCollection<Pers> Personal { get; set; }
        ObservableCollection<Kass> Kassen { get; set; }
        ObservableCollection<Mwst> Mwst { get; set; }
        ObservableCollection<Mwkz> Mwkz { get; set; }
        ObservableCollection<Kund> Kunden { get; set; }
        ObservableCollection<Kabk> Kabk { get; set; }
        /// <summary>
        /// Errors are held in this property rather than returned, because ErmittleFuer returns
        /// void.
        /// </summary>
        FehlerObjekt AktuelleFehlermeldungen { get; set; }
        void ErmittleFuer(ServerParameter serverParameter, IList<InbPosition> inbPositionen);
    }
}
