/*
 * Loads selection records for a set of filter criteria with one joined SQL query and turns them
 * into Auswahl objects. HoleAuswahlenFuerFilter returns an empty collection when there are no
 * criteria; otherwise it installs a fresh row buffer and hands the query to the inherited
 * _HoleAlleFuerFilter. When _LiesDatenInListeAus receives a reader, it first copies every row into
 * a flat AuswahlAbbildung. Only after the reader is exhausted does the injected
 * IAuswahlenListeErsteller build the Auswahl objects from the whole buffer. The query's column
 * list is a template completed in _DefiniereGenerierteSqlStatements, which a subclass can
 * override.
 */
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class AuswahlMapper : DatenMapper<Auswahl>, IAuswahlMapper
    {
        /// <summary>
        /// These plain column names fill the query placeholders and are passed again to
        /// _ErmittleWert when a row is read. A subclass that selects expressions instead must alias
        /// them back to exactly these names.
        /// </summary>
        private const string _KundKurz = "kund_kurz";
        private const string _AnreKurz = "anre_kurz";
        private const string _AdreOrt = "adre_ort";
        private const string _AdreTelefon = "adre_telefon";
        private const string _AdreEmail = "adre_email";
        private const string _AdreFirma = "adre_firma";
        private const string _AdreFirma2 = "adre_firma2";
        private const string _AdreTitel = "adre_titel";
        private const string _AdreName1 = "adre_name1";
        private const string _AdreName2 = "adre_name2";
        private const string _AdrePofa = "adre_pofa";
        private const string _AdrePlzPofa = "adre_plzpofa";
        private const string _AdrePofaOrt = "adre_pofa_ort";
        private const string _AdreStrasse = "adre_strasse";
        private const string _AdreHausnummer = "adre_hausnummer";
        private const string _AdrePlz = "adre_plz";
        private const string _AdreInfix = "adre_infix";
        private const string _AdreInitials = "adre_Initials";
        private const string _KdapName = "kdap_name";
        private const string _KdapPosition = "kdap_position";

        /// <summary>
        /// Builds the final Auswahl objects from the flat rows. It is set once by a constructor;
        /// the parameterless constructor supplies a new AuswahlenListeErsteller.
        /// </summary>
        protected readonly IAuswahlenListeErsteller _AuswahlenListeErsteller;
        /// <summary>
        /// Holds the flat rows of the current query and is shared between reading and list
        /// building. It is null until HoleAuswahlenFuerFilter runs, so reaching
        /// _LiesDatenInListeAus earlier throws a NullReferenceException in _LiesZeileAus.
        /// </summary>
        protected IList<AuswahlAbbildung> _AuswahlAbbildungsListe;

        public AuswahlMapper() : this(new AuswahlenListeErsteller())
        {
        }

        /// <summary>
        /// The template has positional placeholders {0} to {20} for the columns a subclass may
        /// select differently, and it is overwritten in place by _DefiniereGenerierteSqlStatements.
        /// Any other brace in the text would make string.Format throw, while
        /// &lt;&lt;PlatzhalterWhere&gt;&gt; is not a format item and passes through unchanged. agru
        /// and aaus join only positions with awal_pos_ref below 255, so a position with 255 gets
        /// NULL for their columns, and also for lief and grps, which join through agru columns.
        /// </summary>
        protected string _SqlSelectAuswahlen = @"
 SELECT awal_mandant, 
        awal_key_agru, 
        awal_key_aaus, 
        awal_pos_ref, 
        agru_anr, 
        agru_libez, 
        furn_bez, 
        awal_anr, 
        grps_groesse, 
        grps_druck, 
        lief_kurz, 
        lief_key_lief, 
        lief_lief, 
        aaus_lianr, 
        fili_key_fili,
        fili_fili, 
        fili_kurz, 
        fili_land, 
        pers_kurz, 
        pers_pers, 
        kund_kund, 
        kund_key_kund, 
        {0},
        adre_anre, 
        {1}, 
        {2},
        {3},
        {4}, 
        {5},
        {6}, 
        {7},  
        {8},  
        {9},  
        {10}, 
        {11}, 
        {12}, 
        {13}, 
        {14}, 
        {15}, 
        {16}, 
        adre_land, 
        {17}, 
        {18}, 
        land_bez,
        awal_kasse, 
        awal_key_kast, 
        awal_bonnr, 
        awal_bonpos, 
        awal_ausgabe_datum, 
        awal_rueckgabe_datum, 
        awal_vk_akt, awal_vk_soll, 
        awal_menge, awal_Offen, 
        awal_menge_offen, 
        aaus_bild_name, 
        awal_key_pers, 
        awal_belegnummer, 
        awal_key_kdap, 
        {19}, 
        {20}
   FROM dbo.awal a
   LEFT JOIN dbo.agru 
     ON agru_mandant  = awal_mandant 
    AND agru_key_agru = awal_key_agru
    AND awal_pos_ref  < 255 
   LEFT JOIN dbo.furn
     ON furn_mandant  = awal_mandant
    AND furn_furnitur = awal_key_agru
   LEFT JOIN dbo.aaus 
     ON aaus_mandant  = awal_mandant 
    AND aaus_key_agru = awal_key_agru 
    AND aaus_key_aaus = awal_key_aaus 
    AND awal_pos_ref  < 255 
   LEFT JOIN dbo.lief 
     ON lief_mandant  = awal_mandant 
    AND lief_key_lief = agru_key_lief 
   LEFT JOIN dbo.fili 
     ON fili_mandant  = awal_mandant 
    AND fili_key_fili = awal_key_fili 
   LEFT JOIN dbo.kund 
     ON kund_mandant  = awal_mandant 
    AND kund_key_kund = awal_key_kund 
   LEFT JOIN dbo.pers 
     ON pers_mandant  = awal_mandant 
    AND pers_key_pers = awal_key_pers 
   LEFT JOIN dbo.grps 
     ON grps_mandant  = awal_mandant 
    AND grps_gg       = agru_gg 
    AND grps_pos_ref  = awal_pos_ref 
   LEFT JOIN dbo.adre 
     ON adre_mandant  = awal_mandant 
    AND adre_key_adre = awal_key_kund 
   LEFT JOIN dbo.land 
     ON land_mandant = adre_mandant 
    AND land_land = adre_land 
   LEFT JOIN dbo.kdap 
     ON kdap_mandant  = awal_mandant 
    AND kdap_key_kund = awal_key_kund 
    AND kdap_key_kdap = awal_key_kdap
   LEFT JOIN dbo.anre 
     ON anre_mandant  = awal_mandant 
    AND anre_anre     = adre_anre 
  WHERE awal_mandant       = @Mandant
    AND adre_typ           = 2 
    AND adre_ansart        = 1
    AND EXISTS (SELECT awal_mandant 
	              FROM dbo.awal 
		          LEFT JOIN dbo.aaus 
			        ON aaus_mandant  = awal_mandant 
		           AND aaus_key_agru = awal_key_agru 
		           AND aaus_key_aaus = awal_key_aaus 
			      LEFT JOIN dbo.agru 
			        ON agru_mandant  = awal_mandant 
		           AND agru_key_agru = awal_key_agru
		           AND awal_pos_ref  < 255 
	             WHERE awal_mandant  = a.awal_mandant
	               AND awal_key_fili = a.awal_key_fili
	               AND awal_kasse    = a.awal_kasse
	               AND awal_key_kast = a.awal_key_kast
	               AND awal_bonnr    = a.awal_bonnr
	               <<PlatzhalterWhere>>)
  ORDER BY awal_mandant, fili_key_fili, awal_kasse, awal_key_kast, awal_bonnr, awal_bonpos, awal_ausgabe_datum
";

        /// <summary>
        /// The argument is stored without a null check. A null builder is accepted here and only
        /// fails when the first result list is built.
        /// </summary>
        public AuswahlMapper(IAuswahlenListeErsteller auswahlenListeErsteller)
        {
            _AuswahlenListeErsteller = auswahlenListeErsteller;
        }

        /// <summary>
        /// Fills the placeholders by position: {0} gets kund_kurz, {1} anre_kurz, {15} adre_plz,
        /// and {19} and {20} get kdap_name and kdap_position. adre_ort fills both {2} and {16}.
        /// Because the field is overwritten, a subclass that formats the template itself must not
        /// call this method first.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAuswahlen = string.Format(_SqlSelectAuswahlen, _KundKurz, _AnreKurz, _AdreOrt,
            _AdreTelefon, _AdreEmail, _AdreFirma, _AdreFirma2, _AdreTitel, _AdreName1, _AdreName2,
            _AdrePofa, _AdrePlzPofa, _AdrePofaOrt, _AdreStrasse, _AdreHausnummer, _AdrePlz, 
            _AdreOrt, _AdreInfix, _AdreInitials, _KdapName, _KdapPosition);
        }

        public ObservableCollection<Auswahl> HoleAuswahlenFuerFilter(ServerParameter parameter, IList<Filterkriterium> filterkriterien)
        {
            // With null or empty criteria the method returns without touching the database or the
            // row buffer.
            if (filterkriterien == null || filterkriterien.Count == 0)
            {
                return new ObservableCollection<Auswahl>();
            }

            // A fresh buffer is taken for each call through the virtual factory, so rows from an
            // earlier call do not accumulate.
            _AuswahlAbbildungsListe = _ErstelleNeueAuswahlAbbildungsListe();
            // The EXISTS clause returns every position of a receipt (same mandant, fili, kasse,
            // kast and bonnr) once any one of its positions meets the subquery. For example,
            // receipt 17 with positions 1 and 2, where only position 2 matches, comes back with
            // both positions. Rows without an adre match are dropped, since adre_typ = 2 and
            // adre_ansart = 1 are not true for NULL.
            return _HoleAlleFuerFilter(parameter, filterkriterien, _SqlSelectAuswahlen);
        }

        protected virtual IList<AuswahlAbbildung> _ErstelleNeueAuswahlAbbildungsListe()
        {
            return new List<AuswahlAbbildung>();
        }

        /// <summary>
        /// All rows are read before list building starts, so the builder gets the complete result
        /// in one call.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<Auswahl> ergebnisliste)
        {
            _ErstelleAuswahlAbbildungsListe(reader);
            _ErstelleAuswahlenListe(ergebnisliste);
        }

        private void _ErstelleAuswahlenListe(ICollection<Auswahl> ergebnisliste)
        {
            // The builder's result is added to ergebnisliste one element at a time, in the
            // builder's order. ergebnisliste is not cleared first, so anything already in it
            // stays.
            IList<Auswahl> auswahlen = _AuswahlenListeErsteller.ErstelleAuswahlenListe(_AuswahlAbbildungsListe);

            foreach (Auswahl auswahl in auswahlen)
            {
                ergebnisliste.Add(auswahl);
            }
        }

        /// <summary>
        /// An empty result leaves the buffer empty, and the builder then receives an empty list.
        /// </summary>
        private void _ErstelleAuswahlAbbildungsListe(IDataReader reader)
        {
            while (reader.Read())
            {
                _LiesZeileAus(reader);
            }
        }

        private void _LiesZeileAus(IDataRecord datensatz)
        {
            _AuswahlAbbildungsListe.Add(_ErstelleAuswahlAbbildung(datensatz));
        }

        /// <summary>
        /// Columns that a subclass may select as expressions are read through the constants, and
        /// the rest by literal names. awal_key_kdap is the only one read as a nullable value type,
        /// int?.
        /// </summary>
        private AuswahlAbbildung _ErstelleAuswahlAbbildung(IDataRecord datensatz)
        {
            return new AuswahlAbbildung
            {
                awal_mandant = _ErmittleWert<byte>(datensatz, "awal_mandant"),
                awal_key_agru = _ErmittleWert<int>(datensatz, "awal_key_agru"),
                awal_key_aaus = _ErmittleWert<byte>(datensatz, "awal_key_aaus"),
                awal_pos_ref = _ErmittleWert<byte>(datensatz, "awal_pos_ref"),
                agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                awal_anr = _ErmittleWert<string>(datensatz, "awal_anr"),
                furn_bez = _ErmittleWert<string>(datensatz, "furn_bez"),
                grps_groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                grps_druck = _ErmittleWert<string>(datensatz, "grps_druck"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                lief_key_lief = _ErmittleWert<int>(datensatz, "lief_key_lief"),
                aaus_lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                fili_key_fili = _ErmittleWert<int>(datensatz, "fili_key_fili"),
                fili_fili = _ErmittleWert<decimal>(datensatz, "fili_fili"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                fili_land = _ErmittleWert<string>(datensatz, "fili_land"),
                pers_kurz = _ErmittleWert<string>(datensatz, "pers_kurz"),
                pers_pers = _ErmittleWert<decimal>(datensatz, "pers_pers"),
                kund_kund = _ErmittleWert<decimal>(datensatz, "kund_kund"),
                kund_key_kund = _ErmittleWert<int>(datensatz, "kund_key_kund"),
                anre_kurz = _ErmittleWert<string>(datensatz, _AnreKurz),
                kund_kurz = _ErmittleWert<string>(datensatz, _KundKurz),
                awal_kasse = _ErmittleWert<byte>(datensatz, "awal_kasse"),
                awal_key_kast = _ErmittleWert<int>(datensatz, "awal_key_kast"),
                awal_bonnr = _ErmittleWert<int>(datensatz, "awal_bonnr"),
                awal_bonpos = _ErmittleWert<int>(datensatz, "awal_bonpos"),
                awal_ausgabe_datum = _ErmittleWert<System.DateTime>(datensatz, "awal_ausgabe_datum"),
                awal_rueckgabe_datum = _ErmittleWert<System.DateTime>(datensatz, "awal_rueckgabe_datum"),
                awal_vk_akt = _ErmittleWert<decimal>(datensatz, "awal_vk_akt"),
                awal_vk_soll = _ErmittleWert<decimal>(datensatz, "awal_vk_soll"),
                awal_menge = _ErmittleWert<int>(datensatz, "awal_menge"),
                awal_Offen = _ErmittleWert<bool>(datensatz, "awal_Offen"),
                awal_menge_offen = _ErmittleWert<int>(datensatz, "awal_menge_offen"),
                awal_key_pers = _ErmittleWert<int>(datensatz, "awal_key_pers"),
                lief_lief = _ErmittleWert<decimal>(datensatz, "lief_lief"),
                aaus_bild_name = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                awal_belegnummer = _ErmittleWert<string>(datensatz, "awal_belegnummer"),
                agru_libez = _ErmittleWert<string>(datensatz, "agru_libez"),
                awal_key_kdap = _ErmittleWert<int?>(datensatz, "awal_key_kdap"),
                adre_anre = _ErmittleWert<decimal>(datensatz, "adre_anre"),
                adre_ort = _ErmittleWert<string>(datensatz, _AdreOrt),
                adre_telefon = _ErmittleWert<string>(datensatz, _AdreTelefon),
                adre_email = _ErmittleWert<string>(datensatz, _AdreEmail),
                adre_firma = _ErmittleWert<string>(datensatz, _AdreFirma),
                adre_firma2 = _ErmittleWert<string>(datensatz, _AdreFirma2),
                adre_titel = _ErmittleWert<string>(datensatz, _AdreTitel),
                adre_name1 = _ErmittleWert<string>(datensatz, _AdreName1),
                adre_name2 = _ErmittleWert<string>(datensatz, _AdreName2),
                adre_pofa = _ErmittleWert<string>(datensatz, _AdrePofa),
                adre_plzpofa = _ErmittleWert<string>(datensatz, _AdrePlzPofa),
                adre_pofa_ort = _ErmittleWert<string>(datensatz, _AdrePofaOrt),
                adre_strasse = _ErmittleWert<string>(datensatz, _AdreStrasse),
                adre_hausnummer = _ErmittleWert<string>(datensatz, _AdreHausnummer),
                adre_plz = _ErmittleWert<string>(datensatz, _AdrePlz),
                adre_land = _ErmittleWert<string>(datensatz, "adre_land"),
                adre_infix = _ErmittleWert<string>(datensatz, _AdreInfix),
                adre_Initials = _ErmittleWert<string>(datensatz, _AdreInitials),
                land_bez = _ErmittleWert<string>(datensatz, "land_bez"),
                kdap_position = _ErmittleWert<string>(datensatz, _KdapPosition),
                kdap_name = _ErmittleWert<string>(datensatz, _KdapName)
            };
        }

        /// <summary>
        /// This mapper defines no statements beyond the selection query.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
        }
    }
}
