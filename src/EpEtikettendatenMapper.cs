/*
 * Reads label data for a branch, an article, or a barcode within a branch, using one shared SELECT
 * template. Each lookup replaces the template's placeholder with its own WHERE condition. It then
 * builds a matching parameter array, always including @Mandant, and maps every row into an
 * EpEtikettendaten. No SQL for saving or deleting is defined, and the parameter lists for both are
 * null.
 */
using System.Collections.Generic;
using System.Data;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class EpEtikettendatenMapper : DatenMapper<EpEtikettendaten>, IEpEtikettendatenMapper
    {
        /// <summary>
        /// SELECT template with the &lt;&lt;PlatzhalterWhere&gt;&gt; token; it is null until
        /// _DefiniereZusaetzlicheSqlStatements has run, and calling Replace on null would throw.
        /// </summary>
        private string _SqlSelect;


        /// <summary>
        /// No key fields are checked for this read-only type.
        /// </summary>
        protected override void _PruefeSchluesselFelder(EpEtikettendaten element)
        {
        }

        /// <summary>
        /// Reads the columns by their SELECT aliases, so a renamed alias must be changed in both
        /// places; the branch key comes from the alias Filiale, and every object is marked active.
        /// </summary>
        public override EpEtikettendaten ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new EpEtikettendaten()
                   {
                       Artikelnummer = _ErmittleWert<string>(datensatz, "Artikelnummer"),
                       Hersteller = _ErmittleWert<string>(datensatz, "Hersteller"),
                       Herstellerartikelnr = _ErmittleWert<string>(datensatz, "Herstellerartikelnr"),
                       EpzaBarcodeArtikel = _ErmittleWert<string>(datensatz, "EpzaBarcodeArtikel"),
                       Modell = _ErmittleWert<string>(datensatz, "Modell"),
                       VkSoll = _ErmittleWert<decimal>(datensatz, "VkSoll"),
                       VkEmpf = _ErmittleWert<decimal>(datensatz, "VkEmpf"),
                       VkRedu = _ErmittleWert<decimal>(datensatz, "VkRedu"),
                       KeyFili = _ErmittleWert<int>(datensatz, "Filiale"),
                       Farbe = _ErmittleWert<string>(datensatz, "Farbe"),
                       Handelsmarke = _ErmittleWert<string>(datensatz, "Handelsmarke"),
                       Groesse = _ErmittleWert<string>(datensatz, "Groesse"),
                       Status = ElementStatus.IstAktiv
                   };
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The arvk join keeps one price row per label, and each condition is worked out on its
            // own. arvk_ab is the latest date not after GETDATE() among rows for branch 0 or the
            // label's branch. arvk_key_fili is the highest branch key on that date, so a row for
            // branch 5 wins over branch 0 when both share it. arvk_pos_ref is the smallest one at
            // or above epza_pos_ref. ISNULL turns missing colour, size and brand from the left
            // joins into empty strings.
            _SqlSelect = @"
SELECT DISTINCT agru_anr AS Artikelnummer, 
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_libez AS Modell, 
          arvk_vk_soll AS VkSoll,
          arvk_mond AS VkEmpf,
          arvk_vk_redu AS VkRedu,
          epza_barcode_artikel AS EpzaBarcodeArtikel,
          epza_key_fili AS Filiale,
          epza_key_agru AS KeyAgru,
          epza_key_aaus AS KeyAaus,
          epza_pos_ref AS PosRef,
          ISNULL(farb_bez, '') AS Farbe,
          ISNULL(grps_druck, '') AS Groesse,
          ISNULL(trmk_Bez, '') AS Handelsmarke
     FROM dbo.epza
     JOIN dbo.agru ON agru_mandant = epza_mandant AND agru_key_agru = epza_key_agru
     JOIN dbo.aaus ON aaus_mandant = epza_mandant AND aaus_key_aaus = epza_key_aaus AND aaus_key_agru = epza_key_agru
     JOIN dbo.lief ON lief_mandant = epza_mandant AND lief_key_lief = agru_key_lief
     JOIN dbo.arvk
       ON arvk_mandant  = epza_mandant
      AND arvk_key_agru = epza_key_agru  
      AND arvk_key_aaus = epza_key_aaus  
      AND arvk_pos_ref  = (SELECT MIN(arvk_pos_ref) 
                          FROM dbo.arvk 
                         WHERE arvk_mandant  =  agru_mandant
                           AND arvk_key_agru =  agru_key_agru
                           AND arvk_key_aaus =  aaus_key_aaus
                           AND arvk_pos_ref  >= epza_pos_ref
                           AND arvk_ab       =  (SELECT MAX(arvk_ab) 
                                                   FROM dbo.arvk 
                                                  WHERE arvk_mandant  =  agru_mandant
                                                    AND arvk_key_agru =  agru_key_agru
                                                    AND arvk_key_aaus =  aaus_key_aaus 
                                                    AND arvk_key_fili IN (0, epza_key_fili)
                                                    AND arvk_ab       <= GETDATE()))
      AND arvk_ab = (SELECT MAX(arvk_ab) 
                    FROM dbo.arvk 
                   WHERE arvk_mandant  = agru_mandant
                     AND arvk_key_agru = agru_key_agru
                     AND arvk_key_aaus = aaus_key_aaus 
                     AND arvk_key_fili IN (0, epza_key_fili)
                     AND arvk_ab <= GETDATE())
      AND arvk_key_fili = (SELECT MAX(arvk_key_fili) 
                          FROM dbo.arvk 
                         WHERE arvk_mandant  =  agru_mandant
                           AND arvk_key_agru =  agru_key_agru
                           AND arvk_key_aaus =  aaus_key_aaus
                           AND arvk_key_fili IN (0, epza_key_fili)
                           AND arvk_ab       = (SELECT MAX(arvk_ab) 
                                                  FROM dbo.arvk 
                                                 WHERE arvk_mandant  = agru_mandant
                                                   AND arvk_key_agru = agru_key_agru
                                                   AND arvk_key_aaus = aaus_key_aaus 
                                                   AND arvk_key_fili IN (0, epza_key_fili)
                                                   AND arvk_ab <= GETDATE()))
	
     LEFT JOIN dbo.trmk ON trmk_mandant = epza_mandant AND trmk_Trademark = agru_trademark
     LEFT JOIN dbo.farb ON farb_mandant = epza_mandant AND farb_farbe = aaus_farbe
     LEFT JOIN dbo.grps ON grps_mandant = epza_mandant AND grps_gg = agru_gg AND grps_pos_ref = epza_pos_ref
     WHERE epza_mandant = @Mandant
	   AND agru_deldat IS NULL
      <<PlatzhalterWhere>>
";
        }

        public IList<EpEtikettendaten> HoleEtikettendatenFuer(ServerParameter serverParameter, int keyFili)
        {
            // The replacement adds an AND condition after the fixed WHERE, so it must start with
            // AND and use the name given to _ErstelleParameter.
            var sql = _SqlSelect.Replace("<<PlatzhalterWhere>>", @"AND epza_key_fili = @KeyFili");
            var parameter = _ErstelleParameter(serverParameter, keyFili, "@KeyFili");
            var ergebnis = _HoleElementeFuer(serverParameter, sql, parameter);

            return ergebnis;
        }

        public IList<EpEtikettendaten> HoleEtikettendatenFuerArtikel(ServerParameter serverParameter, int keyAgru)
        {
            // Same template, restricted by article key instead of branch.
            var sql = _SqlSelect.Replace("<<PlatzhalterWhere>>", @"AND epza_key_agru = @KeyAgru");
            var parameter = _ErstelleParameter(serverParameter, keyAgru, "@KeyAgru");
            var ergebnis = _HoleElementeFuer(serverParameter, sql, parameter);

            return ergebnis;
        }

        private IDataParameter[] _ErstelleParameter(ServerParameter serverParameter, int keyFili, string variable)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                       Abfragen.ErzeugeParameter(variable, keyFili)
                   };
        }


        public IList<EpEtikettendaten> HoleEtikettendatenFuerEanUndFiliale(ServerParameter serverParameter,
                                                                           string artikelbarcode,
                                                                           int keyFili)
        {
            // Both conditions replace the one token, so barcode and branch must match together.
            var sql = _SqlSelect.Replace("<<PlatzhalterWhere>>", @"AND epza_barcode_artikel = @Artikelbarcode AND epza_key_fili = @KeyFili");
            var parameter = _ErstelleParameterFuerEanUndFiliale(serverParameter, artikelbarcode, keyFili);
            var ergebnis = _HoleElementeFuer(serverParameter, sql, parameter);

            return ergebnis;
        }

        /// <summary>
        /// Parameter names here must match the ones written into the WHERE condition above.
        /// </summary>
        private IDataParameter[] _ErstelleParameterFuerEanUndFiliale(ServerParameter serverParameter, string artikelbarcode, int keyFili)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                       Abfragen.ErzeugeParameter("@Artikelbarcode", artikelbarcode),
                       Abfragen.ErzeugeParameter("@KeyFili", keyFili)
                   };
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        /// <summary>
        /// Deletion and saving get no parameter lists; null is returned.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(EpEtikettendaten element)
        {
            return null;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(EpEtikettendaten element)
        {
            return null;
        }

    }
}
