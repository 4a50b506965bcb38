/*
 * Extends the generic mapper for PmaArtikellisteReportPosition with one query taking an int aktion
 * and a sortierung string.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IPmaArtikellisteReportMapper : IDatenMapper<PmaArtikellisteReportPosition>
    {
        ObservableCollection<PmaArtikellisteReportPosition> HoleArtikellistenFuer(ServerParameter serverParameter, int aktion, string sortierung);
    }
}
