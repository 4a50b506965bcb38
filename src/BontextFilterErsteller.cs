/*
 * Turns the filled-in fields of a receipt overview filter into a list of AND-joined filter
 * criteria for the receipt query. Each field that is set adds its own criteria and empty fields
 * add nothing, so an all-empty filter gives an empty list. The receipt-number and voucher criteria
 * use columns of the fili and guts tables, which BontextJoinErsteller joins in under the same
 * conditions, so the two builders must stay in step.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    public class BontextFilterErsteller : IBontextFilterErsteller
    {
        /// <summary>
        /// Checks each field in turn and appends criteria; the order of the list follows the order
        /// of these checks.
        /// </summary>
        public IList<Filterkriterium> ErstelleFilterAus(KassenbonUebersichtFilterParameter filterwerte)
        {
            if (filterwerte == null)
            {
                throw new ArgumentNullException("filterwerte");
            }

            var result = new List<Filterkriterium>();

            if (!string.IsNullOrEmpty(filterwerte.BonNr))
            {
                // Commas become dots before the text is prepared for a Like search, and it is
                // matched against the receipt number that the SQL function builds from the branch
                // number and the till and receipt columns.
                var bon = filterwerte.BonNr.Replace(",", ".").PasseAnFuerInSuche();

                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter,
                    Operator.Like,
                    "dbo.FRD_ErstelleKassenbonnummer(fili_fili, kabk_kasse, kabk_key_kast, kabk_bonnr)", bon));
            }

            // A key of 0 means no branch filter.
            if (filterwerte.KeyFili != 0)
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter,
                    Operator.Gleich, "kabk_key_fili",
                    filterwerte.KeyFili));

            if (filterwerte.KeyKund != 0)
            {
                // One AND group whose inner criteria are ORed: a receipt matches if kabk_key_kund
                // equals the key, or appears as kudu_alter_key_kund in kudu rows whose
                // kudu_neuer_key_kund is that key; @KeyKund is carried in the group's Parameter
                // dictionary for the subquery.
                result.Add(new Filterkriterium
                    {
                        Filtertyp = Filtertyp.UndBedingungFilter,
                        Tabellenfeld = "kabk_key_kund",
                        Parameter = new Dictionary<string, object> { { "@KeyKund", filterwerte.KeyKund } },
                        FilterListe = new List<Filterkriterium>
                        {
                            Filterkriterium.FilterkriteriumFuer(Filtertyp.OderBedingungFilter, Operator.SelectIn,
                                    "kabk_key_kund",
                                    @"SELECT kudu_alter_key_kund FROM dbo.kudu WHERE kudu_mandant = @Mandant AND kudu_neuer_key_kund = @KeyKund"),
                            Filterkriterium.FilterkriteriumFuer(Filtertyp.OderBedingungFilter, Operator.Gleich,
                                "kabk_key_kund", filterwerte.KeyKund)
                        }
                    });
            }

            if (filterwerte.KeyAgru != 0)
            {
                // An article filter adds four criteria on receipt positions: the article key,
                // kabp_key_aaus strictly between 0 and 255, and kabp_pos_ref below 255.
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.Gleich, "kabp_key_agru", filterwerte.KeyAgru));
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.GroesserAls, "kabp_key_aaus", 0));
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.KleinerAls, "kabp_key_aaus", 255));
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.KleinerAls, "kabp_pos_ref", 255));
            }

            if (!string.IsNullOrEmpty(filterwerte.GutscheinNr))
            {
                var gutschein = filterwerte.GutscheinNr.PasseAnFuerInSuche();
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.Like, "guts_nummer", gutschein));
            }
            
            if (filterwerte.Von.HasValue)
            {
                // The from-date is moved to the start of its day and compared with >=, so the
                // whole first day is included.
                var datum = filterwerte.Von.Value.SetzeZeitAufTagesAnfang();
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.GroesserGleich, "kabk_datum", datum));
            }

            if (filterwerte.Bis.HasValue)
            {
                // The to-date is moved to the end of its day and compared with <, so setting Von
                // and Bis to the same day covers that one day.
                var datum = filterwerte.Bis.Value.SetzeZeitAufTagesEnde();
                result.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.UndBedingungFilter, Operator.KleinerAls, "kabk_datum", datum));
            }
            
            return result;
        }
    }
}
