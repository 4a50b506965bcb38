/*
 * Builds price positions from dbo.arvk rows, each joined to the dbo.arek row with the same article
 * group, variant, size position and from-date, plus a computed end date. Two statements share one
 * column part. The first is the full list, ordered by branch, size position and date. The second
 * is a per-article statement that keeps, for each branch and size position, only the latest price
 * on or before a given date. HoleArtikelpreiseFuer runs the second and wraps its rows in
 * Artikelpreise.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the sale prices (dbo.arvk) of article variants with the purchase price (dbo.arek) of
    /// the same size position and date.
    /// </summary>
    public class PreisPositionMapper : DatenMapper<PreisPosition>, IPreisPositionMapper
    {
        /// <summary>
        /// GueltigBis is the day before the next later arvk_ab of the same client, group, variant,
        /// branch and size position. For example, prices from the 1st and the 15th give the first
        /// row GueltigBis the 14th. The newest price has no later row, so MIN gives NULL and
        /// GueltigBis is NULL. The LEFT JOIN keeps sale prices that have no purchase price of the
        /// same date, with NULL arek columns.
        /// </summary>
        private const string _SqlSpalten = @"
SELECT arvk.*, arek_pos_ref, arek_ab, arek_netto, arek_brutto,
       DATEADD(DAY, -1, (SELECT MIN(n.arvk_ab) FROM dbo.arvk n
                          WHERE n.arvk_mandant = arvk.arvk_mandant AND n.arvk_key_agru = arvk.arvk_key_agru
                            AND n.arvk_key_aaus = arvk.arvk_key_aaus AND n.arvk_key_fili = arvk.arvk_key_fili
                            AND n.arvk_pos_ref = arvk.arvk_pos_ref AND n.arvk_ab > arvk.arvk_ab)) AS GueltigBis
  FROM dbo.arvk
  LEFT JOIN dbo.arek
    ON arek_mandant = arvk.arvk_mandant AND arek_key_agru = arvk.arvk_key_agru AND arek_key_aaus = arvk.arvk_key_aaus
   AND arek_pos_ref = arvk.arvk_pos_ref AND arek_ab = arvk.arvk_ab
 WHERE arvk.arvk_mandant = @Mandant";

        /// <summary>
        /// Set in _DefiniereGenerierteSqlStatements together with _SqlSelectAlle.
        /// </summary>
        private string _SqlArtikelpreiseAb;

        public bool KoennenPreiseWeiterReduziertWerden { get; set; }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = _SqlSpalten + " " + PlatzhalterWhere + " ORDER BY arvk.arvk_key_fili, arvk.arvk_pos_ref, arvk.arvk_ab";
            // The MAX subquery picks, per branch and size position, the newest arvk_ab not after
            // @AbDatum. With prices from the 1st and the 15th, an @AbDatum of the 10th keeps only
            // the row from the 1st. A position whose first price lies after the date gives no row.
            _SqlArtikelpreiseAb = _SqlSpalten + @"
   AND arvk.arvk_key_agru = @KeyAgru AND arvk.arvk_key_aaus = @KeyAaus
   AND arvk.arvk_ab = (SELECT MAX(x.arvk_ab) FROM dbo.arvk x
                        WHERE x.arvk_mandant = arvk.arvk_mandant AND x.arvk_key_agru = arvk.arvk_key_agru
                          AND x.arvk_key_aaus = arvk.arvk_key_aaus AND x.arvk_key_fili = arvk.arvk_key_fili
                          AND x.arvk_pos_ref = arvk.arvk_pos_ref AND x.arvk_ab <= @AbDatum)
 ORDER BY arvk.arvk_key_fili, arvk.arvk_pos_ref";
        }

        public Artikelpreise HoleArtikelpreiseFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus, DateTime abDatum)
        {
            // These names must match the @ placeholders of _SqlArtikelpreiseAb.
            IDataParameter[] parameter =
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@KeyAaus", keyAaus),
                Abfragen.ErzeugeParameter("@AbDatum", abDatum)
            };
            ObservableCollection<PreisPosition> preise = _FuehreSqlStatementAus(serverParameter, parameter, _SqlArtikelpreiseAb);
            return new Artikelpreise { Preise = preise };
        }

        public override PreisPosition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new PreisPosition
            {
                Vk = new Arvk
                {
                    arvk_mandant = _ErmittleWert<byte>(datensatz, "arvk_mandant"),
                    arvk_key_agru = _ErmittleWert<int>(datensatz, "arvk_key_agru"),
                    arvk_key_aaus = _ErmittleWert<byte>(datensatz, "arvk_key_aaus"),
                    arvk_key_fili = _ErmittleWert<int>(datensatz, "arvk_key_fili"),
                    arvk_pos_ref = _ErmittleWert<byte>(datensatz, "arvk_pos_ref"),
                    arvk_ab = _ErmittleWert<DateTime>(datensatz, "arvk_ab"),
                    arvk_vk_soll = _ErmittleWert<decimal?>(datensatz, "arvk_vk_soll"),
                    arvk_vk_akt = _ErmittleWert<decimal?>(datensatz, "arvk_vk_akt"),
                    arvk_vk_redu = _ErmittleWert<decimal?>(datensatz, "arvk_vk_redu"),
                    arvk_mond = _ErmittleWert<decimal?>(datensatz, "arvk_mond"),
                    arvk_aufs = _ErmittleWert<decimal?>(datensatz, "arvk_aufs")
                },
                Ek = new Arek
                {
                    arek_pos_ref = _ErmittleWert<byte>(datensatz, "arek_pos_ref"),
                    arek_ab = _ErmittleWert<DateTime>(datensatz, "arek_ab"),
                    arek_netto = _ErmittleWert<decimal?>(datensatz, "arek_netto"),
                    arek_brutto = _ErmittleWert<decimal?>(datensatz, "arek_brutto")
                },
                GueltigBis = _ErmittleWert<DateTime?>(datensatz, "GueltigBis"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
