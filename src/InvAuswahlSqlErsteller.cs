/*
 * Prepares the table list that the base class turns into the join placeholder. With no tables
 * nothing happens; otherwise ivop is added when agru, aaus or wkop appear without it, and ivop is
 * then moved to the head of the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Datenzugriff
{
    public class InvAuswahlSqlErsteller : SqlErstellerBasis
    {
        public InvAuswahlSqlErsteller() : base(new FilterJoinIvok())
        {
        }

        protected override void _ErstellePlatzhalterJoin()
        {
            if (!TabellenListe.Any()) {  return; }

            if (!TabellenListe.Contains("ivop"))
            {
                if (TabellenListe.Contains("agru") || TabellenListe.Contains("aaus") || TabellenListe.Contains("wkop")) { TabellenListe.Add("ivop"); }
            }
            _SetzeIvopAnDieSpitzeDerTabellenListe();
            base._ErstellePlatzhalterJoin();
        }

        private void _SetzeIvopAnDieSpitzeDerTabellenListe()
        {
            List<string> liste = new List<string>();
            if(TabellenListe.Contains("ivop")) { liste.Add("ivop"); }
            // Keeps the other tables in their order and drops every ivop, so duplicates collapse
            // to the single entry at the front.
            liste.AddRange(TabellenListe.Where(tab => !tab.Equals("ivop")));
            TabellenListe = liste;
        }
    }
}
