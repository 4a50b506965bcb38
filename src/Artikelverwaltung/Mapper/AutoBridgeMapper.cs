/*
 * Recomputes the summary figures of one brik row from its brie position rows and returns the
 * refreshed row. AktualisiereBrik binds mandant, editor and brik key, runs the single batch in
 * _SqlUpdateBrik as text and maps the first result row to a Brik. The batch copies the positions
 * into #temp and derives every count and sum from that copy. It then writes the figures into brik
 * together with the editor and the current server time, drops #temp and selects the brik row back.
 * The mapper defines no generated statements and no key check of its own.
 */
using System.Data;
using System.Linq;

using ElvoNex.Datenzugriff.Artikelverwaltung.Interfaces;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{
    public class AutoBridgeMapper : DatenMapper<AutoBridge>, IAutoBridgeMapper
    {
        #region Konstanten

        /// <summary>
        /// Positions with brie_importstatus 3, 6 or 7 feed the article, size, stock, value,
        /// manufacturer and image figures, while 0, 1, 2 and 4 count as faulty. Rows with any other
        /// status appear only in the total and in the "ohne" counts, which ignore status. SUM over
        /// no matching rows yields NULL, hence the ISNULL in the UPDATE, whereas COUNT yields 0.
        /// Example: three positions with status 3, bestand 2, 5 and NULL and ek_netto 10 give a
        /// netto stock value of 2*10 + 5*10 + 0 = 70. A GTIN counts as faulty when it is NULL or
        /// shorter than 12 or longer than 14 characters.
        /// </summary>
        private const string _SqlUpdateBrik = @"SELECT *
INTO #temp
FROM dbo.brie
WHERE brie_mandant = @Mandant AND brie_key_brik = @KeyBrik

DECLARE @BrikAnzahlDatensaetze INT = (SELECT COUNT(*) FROM #temp)
DECLARE @BrikAnzahlArtikel INT = (SELECT COUNT(DISTINCT(brie_key_agru)) FROM #temp WHERE brie_key_agru <> 0 AND brie_importstatus IN (3, 6, 7))
DECLARE @BrikAnzahlArtikelPlusGroesse INT = (SELECT COUNT(*) FROM #temp WHERE brie_pos_ref <> 0 AND brie_importstatus IN (3, 6, 7))
DECLARE @BrikBestandMenge INT = (SELECT SUM(ISNULL(brie_bestand, 0)) FROM #temp WHERE brie_importstatus IN (3, 6, 7))
DECLARE @BrikBestandEkBruttoWert NUMERIC(11,2) = (SELECT SUM(brie_ek_brutto * ISNULL(brie_bestand, 0)) FROM #temp WHERE brie_importstatus IN (3, 6, 7))
DECLARE @BrikBestandEkNettoWert NUMERIC(11,2) = (SELECT SUM(ISNULL(brie_ek_netto, 0) * ISNULL(brie_bestand, 0)) FROM #temp WHERE brie_importstatus IN (3, 6, 7))
DECLARE @BrikBestandVkSollWert NUMERIC(11,2) = (SELECT SUM(ISNULL(brie_vk_soll, 0) * ISNULL(brie_bestand, 0)) FROM #temp WHERE brie_importstatus IN (3, 6, 7))
DECLARE @BrikBestandVkReduWert NUMERIC(11,2) = (SELECT SUM(ISNULL(brie_vk_redu, 0) * ISNULL(brie_bestand, 0)) FROM #temp WHERE brie_importstatus IN (3, 6, 7))
DECLARE @BrikAnzahlHersteller INT = (SELECT COUNT(DISTINCT(brie_key_lief)) FROM #temp WHERE brie_key_lief <> 0 AND brie_importstatus IN (3, 6, 7))
DECLARE @BrikAnzahlBilder INT = (SELECT COUNT(DISTINCT(brie_bildname)) FROM #temp WHERE ISNULL(brie_bildname, '') <> '' AND brie_importstatus IN (3, 6, 7))
DECLARE @BrikAnzahlFehlerhaftePositionen INT = (SELECT COUNT(*) FROM #temp WHERE brie_importstatus IN (0, 1, 2, 4))
DECLARE @BrikAnzahlOhneEkBrutto INT = (SELECT COUNT(*) FROM #temp WHERE brie_ek_brutto = 0)
DECLARE @BrikAnzahlOhneVkSoll INT = (SELECT COUNT(*) FROM #temp WHERE ISNULL(brie_vk_soll, 0) = 0)
DECLARE @BrikAnzahlOhneHersteller INT = (SELECT COUNT(*) FROM #temp WHERE brie_key_lief = 0)
DECLARE @BrikAnzahlOhneGroesse INT = (SELECT COUNT(*) FROM #temp WHERE brie_pos_ref = 0 AND (brie_groesse = '' OR brie_groesse IS NULL) AND (brie_grps_druck = '' OR brie_grps_druck IS NULL))
DECLARE @BrikAnzahlOhneWg INT = (SELECT COUNT(*) FROM #temp WHERE ISNULL(brie_warengrp, '') = '')
DECLARE @BrikAnzahlOhneSaison INT = (SELECT COUNT(*) FROM #temp WHERE brie_key_saison IS NULL)
DECLARE @BrikAnzahlFehlerhafteGtins INT = (SELECT COUNT(*) FROM #temp WHERE brie_hersteller_GTIN IS NULL OR LEN(brie_hersteller_GTIN) < 12 OR LEN(brie_hersteller_GTIN) > 14)
DECLARE @BrikAnzahlBereitsErstellteArtikel INT = (SELECT COUNT(DISTINCT(brie_key_agru)) FROM #temp WHERE brie_key_agru > 0 AND brie_importstatus IN (3, 6, 7))


UPDATE dbo.brik SET
brik_anzahl_datensaetze = @BrikAnzahlDatensaetze,
brik_anzahl_artikel = @BrikAnzahlArtikel,
brik_anzahl_artikel_plus_groesse = @BrikAnzahlArtikelPlusGroesse,
brik_bestand_menge = ISNULL(@BrikBestandMenge, 0),
brik_bestand_ek_brutto_wert = ISNULL(@BrikBestandEkBruttoWert, 0),
brik_bestand_ek_netto_wert = ISNULL(@BrikBestandEkNettoWert, 0),
brik_bestand_vk_soll_wert = ISNULL(@BrikBestandVkSollWert, 0),
brik_bestand_vk_redu_wert = ISNULL(@BrikBestandVkReduWert, 0),
brik_anzahl_hersteller = @BrikAnzahlHersteller,
brik_anzahl_bilder = @BrikAnzahlBilder,
brik_anzahl_fehlerhafte_positionen = @BrikAnzahlFehlerhaftePositionen,
brik_anzahl_ohne_ek_brutto = @BrikAnzahlOhneEkBrutto,
brik_anzahl_ohne_vk_soll = @BrikAnzahlOhneVkSoll,
brik_anzahl_ohne_hersteller = @BrikAnzahlOhneHersteller,
brik_anzahl_ohne_groesse = @BrikAnzahlOhneGroesse,
brik_anzahl_ohne_wg = @BrikAnzahlOhneWg,
brik_anzahl_ohne_saison = @BrikAnzahlOhneSaison,
brik_anzahl_fehlerhafte_gtins = @BrikAnzahlFehlerhafteGtins,
brik_editor = @Editor,
brik_editdat = GETDATE(),
brik_anzahl_bereits_erstellte_artikel = @BrikAnzahlBereitsErstellteArtikel
WHERE brik_mandant = @Mandant AND brik_key_brik = @KeyBrik

DROP TABLE #temp

SELECT * FROM dbo.brik
WHERE brik_mandant = @Mandant AND brik_key_brik = @KeyBrik
";
        #endregion

        #region IAutoBridgeMapper – Implementierung

        /// <summary>
        /// Returns null when no brik row matches mandant and key, because the final SELECT then
        /// yields no row. With no brie rows, the counts become 0 and the sums fall back to 0
        /// through ISNULL.
        /// </summary>
        public Brik AktualisiereBrik(ServerParameter serverParameter, int keyBrik)
        {
            IDataParameter[] parameterListe = this._ErstelleParameterListeFuerUpdate(serverParameter, keyBrik);
            Brik aktualisierterBrik = this.Abfragen.ErmittleObjektAusStatement<Brik>(serverParameter, _SqlUpdateBrik, parameterListe, CommandType.Text).FirstOrDefault();

            return aktualisierterBrik;
        }

        #endregion

        #region Parameter-Methoden

        private IDataParameter[] _ErstelleParameterListeFuerUpdate(ServerParameter serverParameter, int keyBrik)
        {
            // Parameter names must match @Mandant, @Editor and @KeyBrik in _SqlUpdateBrik. The
            // editor is written into brik_editor, and Mandant scopes both the position copy and
            // the brik update.
            return new IDataParameter[] { this.Abfragen.ErzeugeParameter(@"@Mandant", serverParameter.Mandant),
                                          this.Abfragen.ErzeugeParameter(@"@Editor", serverParameter.Editor),
                                          this.Abfragen.ErzeugeParameter(@"@KeyBrik", keyBrik)
                                        };
        }

        #endregion

        /// <summary>
        /// Performs no key check, so an AutoBridge element is not validated here.
        /// </summary>
        protected override void _PruefeSchluesselFelder(AutoBridge element)
        {
            
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {

        }
    }
}
