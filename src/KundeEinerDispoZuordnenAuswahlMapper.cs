/*
 * Loads, for a given list of diku keys, one read-only selection row per assignment, joined with
 * article, variant, size, branch, supplier, order position and the current sales price.
 * InitialisiereArtikelpreisOptionen passes a database access to the price-options object;
 * HoleAuswahlenFuer then reads one option from it into a field, fills the SQL template's
 * placeholder with the key list and runs the query. ErzeugeDatenObjektAus copies that field into
 * every mapped row, so all rows of a call carry the same flag, taken from the latest call. Saving
 * and deleting throw NotSupportedException.
 */
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ElvoNex.Datenzugriff {
    /// <summary>
    /// Mapper für Datenzugriffe auf die Attribute von Objekten der Klasse <see cref="KundeEinerDispoZuordnenAuswahl"/>.
    /// </summary>
    public class KundeEinerDispoZuordnenAuswahlMapper : DatenMapper <KundeEinerDispoZuordnenAuswahl>, IKundeEinerDispoZuordnenAuswahlMapper {

        /// <summary>
        /// Price-options object from the constructor; it is asked for the reduction rule on each
        /// HoleAuswahlenFuer call.
        /// </summary>
        private readonly IArtikelpreisOptionen _ArtikelpreisOptionen;

        /// <summary>
        /// Written at the start of HoleAuswahlenFuer and read by ErzeugeDatenObjektAus while rows
        /// are mapped.
        /// </summary>
        private bool _KoennenReduziertePreiseWeiterReduziertWerden;

        /// <summary>
        /// SQL template whose &lt;&lt;PlatzhalterWhere&gt;&gt; marker is replaced by an IN list on
        /// each call.
        /// </summary>
        private string _SelectHoleAuswahlenFuerFilter;

        /// <summary>
        /// Uses a default ArtikelpreisOptionen instance.
        /// </summary>
        public KundeEinerDispoZuordnenAuswahlMapper() 
           : this(new ArtikelpreisOptionen()) {
        }

        public KundeEinerDispoZuordnenAuswahlMapper(IArtikelpreisOptionen artikelpreisOptionen) {
            _ArtikelpreisOptionen = artikelpreisOptionen;
        }

        /// <summary>
        /// Forwards the database access to the options object.
        /// </summary>
        public void InitialisiereArtikelpreisOptionen(IDbZugriff dbZugriff) {
            _ArtikelpreisOptionen.InitialisiereArtikelpreisOptionen(dbZugriff);
        }

        /// <summary>
        /// The price joins pick from arek the row with the latest arek_ab not after the current
        /// date and, among rows with that date, the smallest pos_ref at or above diku_pos_ref; with
        /// pos_refs 1, 5 and 9 and diku_pos_ref 4, row 5 is used. Because arvk is then inner-joined
        /// on e1's columns, a diku row with no such arek row yields no result row.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() {
            // For arvk the highest of branch 0 and the diku branch is taken, so a row for diku
            // branch 7 is preferred over branch 0 when both exist. NOLOCK reads without shared
            // locks, so uncommitted data can appear.
            _SelectHoleAuswahlenFuerFilter = @"
SELECT diku_mandant AS Mandant, diku_key_diku AS KeyDiku, diku_key_fili AS KeyFili, diku_menge AS Menge, diku_pos_ref AS PosRef,
   agru_key_agru AS KeyAgru, agru_anr AS Artikelnummer, agru_libez AS Modell, agru_key_mwkz AS MwstKz, 
   aaus_key_aaus AS KeyAaus, aaus_lianr AS Herstellerartikelnr, aaus_bild_name AS BildName,
   grps_gg AS Groessengang, grps_druck AS DruckGroesse, grps_groesse AS Groesse, grps_originalgroesse AS OriginalGroesse,
   fili_fili AS FilialNr, fili_kurz AS Filiale, fili_land AS FilialLand,
   lief_key_lief AS KeyHerst, lief_lief AS HerstellerNr, lief_kurz AS Hersteller,
   bpag_ek_brutto AS EkBrutto, bpag_ek AS EkNetto, v1.arvk_vk_soll AS VkSollBrutto, v1.arvk_vk_akt AS VkAktBrutto,
   bpag_bestnr AS BestellNr
FROM dbo.diku WITH (NOLOCK)
JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = diku_mandant AND agru_key_agru = diku_key_agru
JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru AND aaus_key_aaus = diku_key_aaus
JOIN dbo.grps WITH (NOLOCK) ON grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_pos_ref = diku_pos_ref
JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = diku_mandant AND fili_key_fili = diku_key_fili
JOIN dbo.bpag WITH (NOLOCK) ON bpag_mandant = diku_mandant 
                           AND bpag_bestnr = diku_bestnr 
                           AND bpag_lfd_nr = diku_lfdnr 
                           AND bpag_key_agru = diku_key_agru 
                           AND bpag_key_aaus = diku_key_aaus 
                           AND bpag_pos_ref = diku_pos_ref 
                           AND bpag_key_fili = diku_key_fili
JOIN dbo.bkop WITH (NOLOCK) ON bkop_mandant = diku_mandant AND bkop_bestnr = diku_bestnr
JOIN dbo.lief WITH (NOLOCK) ON lief_mandant = diku_mandant AND lief_key_lief = bkop_key_lief
LEFT JOIN dbo.arek e1 WITH (NOLOCK) ON e1.arek_mandant  = aaus_mandant 
                                   AND e1.arek_key_agru = aaus_key_agru
                                   AND e1.arek_key_aaus = aaus_key_aaus
						           AND e1.arek_ab = (SELECT MAX(e3.arek_ab)
                                                     FROM dbo.arek e3 WITH (NOLOCK)
                                                     WHERE e3.arek_mandant  = e1.arek_mandant
                                                       AND e3.arek_key_agru = e1.arek_key_agru
											           AND e3.arek_key_aaus = e1.arek_key_aaus
											           AND e3.arek_ab <= GETDATE())
						           AND e1.arek_pos_ref = (SELECT MIN(e2.arek_pos_ref) 
										                  FROM dbo.arek e2 WITH (NOLOCK)
			                                              WHERE e2.arek_mandant  = e1.arek_mandant
											              AND e2.arek_key_agru = e1.arek_key_agru
												          AND e2.arek_key_aaus = e1.arek_key_aaus
												          AND e2.arek_ab       = e1.arek_ab												  
												          AND e2.arek_pos_ref >= diku_pos_ref)
JOIN dbo.arvk v1 WITH (NOLOCK) ON v1.arvk_mandant  = diku_mandant
                                   AND v1.arvk_key_agru = diku_key_agru
                                   AND v1.arvk_key_aaus = diku_key_aaus
                                   AND v1.arvk_pos_ref  = e1.arek_pos_ref
                                   AND v1.arvk_ab = e1.arek_ab
                                   AND v1.arvk_key_fili = (SELECT MAX(arvk_key_fili) 
                                                           FROM dbo.arvk v2 WITH (NOLOCK)
                                                           WHERE v2.arvk_mandant  =  diku_mandant
                                                           AND v2.arvk_key_agru =  diku_key_agru
                                                           AND v2.arvk_key_aaus =  diku_key_aaus
                                                           AND v2.arvk_key_fili IN (0, diku_key_fili)
                                                           AND v2.arvk_ab = e1.arek_ab)


WHERE diku_mandant = @Mandant
 <<PlatzhalterWhere>>
ORDER BY diku_mandant, diku_key_fili";
        }

        /// <summary>
        /// Returns one selection row per matching diku key, ordered by client and branch.
        /// </summary>
        public IList <KundeEinerDispoZuordnenAuswahl> HoleAuswahlenFuer(ServerParameter serverParameter, IList <int> keyDikuListe) {

            // Read before the empty check, so even a call with no keys updates the flag.
            _KoennenReduziertePreiseWeiterReduziertWerden = _ArtikelpreisOptionen.KoennenReduziertePreiseWeiterReduziertWerden(serverParameter);
            // A null or empty key list returns an empty list without touching the database.
            if (keyDikuListe == null || keyDikuListe.Count == 0) {
                return new List <KundeEinerDispoZuordnenAuswahl>();
            }
            // The keys are ints and are joined into the SQL text; for keys 3, 8 and 15 the marker
            // becomes "AND diku_key_diku IN (3,8,15)".
            string sqlSelect = _SelectHoleAuswahlenFuerFilter.Replace("<<PlatzhalterWhere>>", "AND diku_key_diku IN (" + String.Join(",", keyDikuListe) + ")");
            var parameterList = new List <IDataParameter> {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant)
            };
            // Only @Mandant is passed as a parameter; the key filter is already in the SQL text.
            var resultatListe = _FuehreSqlStatementAus(serverParameter, parameterList.ToArray(), sqlSelect);
            // Callers get an empty list instead of null when nothing matched.
            return resultatListe == null || !resultatListe.Any()
                ? new List <KundeEinerDispoZuordnenAuswahl>()
                : resultatListe;
        }

        #region Methoden der Elternklasse (abstract)

        /// <summary>
        /// FilialNr and HerstellerNr come back as decimal and are cast to int, which drops any
        /// fraction; 12.0 becomes 12.
        /// </summary>
        public override KundeEinerDispoZuordnenAuswahl ErzeugeDatenObjektAus(IDataRecord datensatz) {
            return new KundeEinerDispoZuordnenAuswahl {
                Mandant                 = _ErmittleWert <byte>(datensatz, "Mandant"),
                KeyDiku                 = _ErmittleWert <int>(datensatz, "KeyDiku"),
                BestellNr               = _ErmittleWert <int>(datensatz, "BestellNr"),
                KeyFili                 = _ErmittleWert <int>(datensatz, "KeyFili"),
                FilialNr                = (int) _ErmittleWert <decimal>(datensatz, "FilialNr"),
                Filiale                 = _ErmittleWert <string>(datensatz, "Filiale"),
                FilialLand              = _ErmittleWert <string>(datensatz, "FilialLand"),
                KeyHerst                = _ErmittleWert <int>(datensatz, "KeyHerst"),
                HerstellerNr            = (int) _ErmittleWert <decimal>(datensatz, "HerstellerNr"),
                Hersteller              = _ErmittleWert <string>(datensatz, "Hersteller"),
                Menge                   = _ErmittleWert <int>(datensatz, "Menge"),
                KeyAgru                 = _ErmittleWert <int>(datensatz, "KeyAgru"),
                KeyAaus                 = _ErmittleWert <byte>(datensatz, "KeyAaus"),
                PosRef                  = _ErmittleWert <byte>(datensatz, "PosRef"),
                Artikelnummer           = _ErmittleWert <string>(datensatz, "Artikelnummer"),
                Modell                  = _ErmittleWert <string>(datensatz, "Modell"),
                MwstKz                  = _ErmittleWert <short>(datensatz, "MwstKz"),
                Herstellerartikelnr     = _ErmittleWert <string>(datensatz, "Herstellerartikelnr"),
                BildName                = _ErmittleWert <string>(datensatz, "BildName"),
                Groessengang            = _ErmittleWert <string>(datensatz, "Groessengang"),
                Groesse                 = _ErmittleWert <string>(datensatz, "Groesse"),
                DruckGroesse            = _ErmittleWert <string>(datensatz, "DruckGroesse"),
                OriginalGroesse         = _ErmittleWert <string>(datensatz, "OriginalGroesse"),
                EkBrutto                = _ErmittleWert <decimal>(datensatz, "EkBrutto"),
                EkNetto                 = _ErmittleWert <decimal>(datensatz, "EkNetto"),
                VkSollBrutto            = _ErmittleWert <decimal>(datensatz, "VkSollBrutto"),
                VkAktBrutto             = _ErmittleWert <decimal>(datensatz, "VkAktBrutto"),
                KannDieserPreisReduziertWerden = _KoennenReduziertePreiseWeiterReduziertWerden,
            };
        }

        /// <summary>
        /// No key fields are checked, since this mapper never saves.
        /// </summary>
        protected override void _PruefeSchluesselFelder(KundeEinerDispoZuordnenAuswahl element) {
        }

        /// <summary>
        /// Deleting is not supported; every call throws.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(KundeEinerDispoZuordnenAuswahl element) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Saving is not supported; every call throws.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(KundeEinerDispoZuordnenAuswahl element) {
            throw new NotSupportedException();
        }

        #endregion
    }
}
