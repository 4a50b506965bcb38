/*
 * Reads the size rows of an article variant and the label sizes stored for them. The single
 * select-all query is driven by @KeyAgru and @KeyAaus, and the other statements are empty. Each
 * row is marked new when no aetg label entry exists yet and active otherwise. This mapper sets no
 * validation messages.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class EtikettengroessenMapper : DatenMapper<Etikettengroessen>, IEtikettengroessenMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Lists the sizes of the article's size group (grps via agru_gg) that have either a
            // barcode with nonzero aean_key_lief or an abes row. Bebucht is abes_mandant, or 0
            // when there is no abes row. The aetg columns carry any stored US, UK and EU label
            // sizes.
            _SqlSelectAlle =
                @" 
SELECT DISTINCT
@Mandant AS Mandant, 
aean_key_lief, 
ISNULL(abes_mandant, 0) AS Bebucht, 
grps_groesse AS Eingabe, 
grps_druck AS Druck, 
grps_pos_ref AS PosRef, 
aean_originalgroesse AS Original, 
aean_ean13 AS Barcode,
aetg_groesse_us AS EtikettUs,
aetg_groesse_uk AS EtikettUk,
aetg_groesse_eu AS EtikettEu,
aetg_mandant AS EtikettBereitsVorhanden
FROM		dbo.agru
LEFT JOIN	dbo.grps ON grps_mandant = @Mandant AND grps_gg = agru_gg
LEFT JOIN	dbo.aean ON aean_mandant = @Mandant AND aean_key_agru = @KeyAgru AND aean_key_aaus = @KeyAaus AND aean_key_lief <> 0 AND grps_pos_ref = aean_pos_ref
LEFT JOIN	dbo.abes ON abes_mandant = @Mandant AND abes_key_agru = @KeyAgru AND abes_key_aaus = @KeyAaus AND abes_pos_ref = grps_pos_ref
LEFT JOIN	dbo.lief ON lief_mandant = @Mandant AND lief_key_lief = ABS(ISNULL(aean_key_lief, agru_key_lief))
LEFT JOIN	dbo.aetg ON aetg_mandant = @Mandant AND aetg_key_agru = @KeyAgru AND aetg_key_aaus = @KeyAaus AND aetg_pos_ref = grps_pos_ref
WHERE	agru_mandant = @Mandant
AND		agru_key_agru = @KeyAgru
AND		(aean_mandant IS NOT NULL OR abes_mandant IS NOT NULL)
ORDER BY grps_pos_ref";

            _SqlSelectEinen =  string.Empty;

            _SqlDelete = string.Empty;

            _SqlUpdate = string.Empty;

            _SqlInsert = string.Empty;

            _SqlDeleteFuerFilter = string.Empty;
        }
        
        /// <summary>
        /// Runs the select-all statement with mandant, article and variant keys and returns the
        /// rows as an observable collection.
        /// </summary>
        public ObservableCollection<Etikettengroessen> HoleEtikettengroessen(ServerParameter serverParameter, int keyAgru, byte keyAaus)
        {
            var parameter = _ErstelleParameterListeFuerSelect(serverParameter, keyAgru, keyAaus);

            return _FuehreSqlStatementAus(serverParameter, parameter, _SqlSelectAlle);
        }

        protected override void _PruefeSchluesselFelder(Etikettengroessen element)
        {
            // Throws for a null element or mandant 0 or below.
            if (element == null || element.Mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        public override Etikettengroessen ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var result = new Etikettengroessen 
                         {
                             Mandant = _ErmittleWert<byte>(datensatz, "Mandant"),
                             PosRef = _ErmittleWert<byte>(datensatz, "PosRef"),
                             Buchungen = _ErmittleWert<byte>(datensatz, "Bebucht") != 0,
                             Eingabe = _ErmittleWert<string>(datensatz, "Eingabe"),
                             Druck = _ErmittleWert<string>(datensatz, "Druck"),
                             Original = _ErmittleWert<string>(datensatz, "Original"),
                             Barcode = _ErmittleWert<string>(datensatz, "Barcode"),
                             EtikettUs = _ErmittleWert<string>(datensatz, "EtikettUs"),
                             EtikettUk = _ErmittleWert<string>(datensatz, "EtikettUk"),
                             EtikettEu = _ErmittleWert<string>(datensatz, "EtikettEu")
                         };
            
            // aetg_mandant is null when no aetg row matched the size, which marks the row as new
            // (IstNeu) rather than active.
            var etikettBereitsVorhanden = _ErmittleWert<byte?>(datensatz, "EtikettBereitsVorhanden");

            result.Status = etikettBereitsVorhanden == null ? ElementStatus.IstNeu : ElementStatus.IstAktiv;

            return result;
        }

        /// <summary>
        /// keyAaus is taken as int; the byte passed by HoleEtikettengroessen widens to it.
        /// </summary>
        protected IDataParameter[] _ErstelleParameterListeFuerSelect(ServerParameter serverParameter, int keyAgru, int keyAaus)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                       Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                       Abfragen.ErzeugeParameter("@KeyAaus", keyAaus)
                   };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Etikettengroessen element)
        {
            // Saving and deletion pass only @Mandant, since their statements are empty.
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@Mandant", element.Mandant),
                   };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Etikettengroessen element)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@Mandant", element.Mandant),
                   };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Etikettengroessen element)
        {
            
        }
    }
}
