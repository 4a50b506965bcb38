/*
 * Builds the field list and join table list for the returns overview on top of SqlErsteller. After
 * the base builds the field list, plain column names are rewritten into qualified expressions with
 * AS aliases that the mapper reads by name. Before the base builds joins, fields that need extra
 * tables add them to TabellenListe.
 */
namespace ElvoNex.Datenzugriff
{
    using System.Collections.Generic;
    using System.Linq;

    using global::GlobaleDefinitionen;

    public class RvwUebersichtSqlErsteller : SqlErsteller
    {
        #region Konstruktoren
        public RvwUebersichtSqlErsteller(RetListenDefinitionen retListenDefinitionen, FilterJoinsRvwp filterJoinsRvwp, bool istDieDbVerschluesselt)
            : base(retListenDefinitionen, filterJoinsRvwp, istDieDbVerschluesselt)
        {
            _IstDieDbVerschluesselt = istDieDbVerschluesselt;
        }
        #endregion Konstruktoren

        #region Methoden
        protected override void _ErstellePlatzhalterFeldListe()
        {
            base._ErstellePlatzhalterFeldListe();
            // Replace hits every occurrence, so order and exact text matter: the comma in
            // "Lieferant," keeps it from matching LieferantKurz, which the next step rewrites on
            // its own. The editor column of rvwb is dropped from the list.
            PlatzhalterFeldListe = PlatzhalterFeldListe
                                        .Replace("Lieferant,", "l.lief_lief AS Lieferant,")
                                        .Replace("LieferantKurz", "l.lief_kurz AS LieferantKurz")
                                        .Replace("HerstellerKurz", "h.lief_kurz AS HerstellerKurz")
                                        .Replace("Grund", "g.tbst_bezeichnung AS Grund")
                                        .Replace("Erledigung", " w.tbst_bezeichnung AS Erledigung")
                                        .Replace("Wo", " o.tbst_bezeichnung AS Wo")
                                        .Replace("FilialeVerkauf", "v.fili_kurz AS FilialeVerkauf")
                                        .Replace("filialeBestandsverschiebung", "b.fili_kurz AS filialeBestandsverschiebung")
                                        .Replace("benu_login", "ISNULL(b1.benu_name, b1.benu_login) AS benu_login")
                                        .Replace("Veroeffentlichungsdatum", "rvwb_editdat AS Veroeffentlichungsdatum")
                                        .Replace("Veroeffentlicher", "CASE WHEN b2.benu_userid IS NULL THEN '' ELSE CONVERT(VARCHAR(6), b2.benu_userid) + ' ' + ISNULL(b2.benu_name, b2.benu_login) END AS Veroeffentlicher")
                                        .Replace(",rvwb_editor", "");
        }

        protected override void _ErstellePlatzhalterJoin()
        {
            // With no tables listed it returns before the base join step.
            if (!TabellenListe.Any())
            {
                return;
            }

            // Distinct keeps a field that appears twice from being checked twice.
            var feldListe = _FeldListe.Distinct();

            foreach (var feld in feldListe)
            {
                _FuegeTablleHinzuFuer(feld);
            }

            base._ErstellePlatzhalterJoin();
        }

        private void _FuegeTablleHinzuFuer(string feld)
        {
            switch (feld)
            {
                case "Veroeffentlicher":
                    // Veroeffentlicher needs rvwb and the user table under alias b2, which its
                    // field expression reads.
                    _FuegeTabellenHinzu(new[] { "rvwb", "benu b2" });
                    break;
            }
        }

        private void _FuegeTabellenHinzu(IEnumerable<string> tabellen)
        {
            // Tables already in TabellenListe are skipped, so no table is added twice.
            foreach (var tabelle in tabellen.Where(tabelle => !TabellenListe.Contains(tabelle)))
            {
                TabellenListe.Add(tabelle);
            }
        }
        #endregion Methoden
    }
}
