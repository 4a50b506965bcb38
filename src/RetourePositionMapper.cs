/*
 * Loads return positions (rvwp rows) for one Mandant, joined with article, branch, staff, address,
 * supplier, contact, lookup and voucher data, and turns each row into a RetourePosition; it also
 * writes two kinds of updates back to rvwp. The select text is built in two steps:
 * _DefiniereGenerierteSqlStatements stores a template with numbered placeholders, and
 * _DefiniereZusaetzlicheSqlStatements fills them with the column-name constants that
 * ErzeugeDatenObjektAus reads. UpdateListeRvwp changes selected fields on many positions at once,
 * while SpeichereFuerKundenanschreiben overwrites the customer-letter fields of one position. Both
 * turn a zero result from Abfragen.FuehreStatementAus into a Fehlgeschlagen FehlerObjekt.
 */
namespace ElvoNex.Datenzugriff {
    using System;
    using System.Collections.Generic;
    using ElvoNex.GlobaleDefinitionen;
    using global::GlobaleDefinitionen;
    using System.Data;
    using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend;
    using System.Linq;

    /// <summary>
    /// Builds on DatenMapper&lt;RetourePosition&gt;, from which it takes _ErmittleWert,
    /// _SqlSelectAlle, _SqlSelectKurzliste, _SqlUpdate and the hook methods overridden here.
    /// </summary>
    public class RetourePositionMapper : DatenMapper<RetourePosition>, IRetourePositionMapper
    {
        /// <summary>
        /// These column names are used in two places: the string.Format call in
        /// _DefiniereZusaetzlicheSqlStatements puts them into the select list, and
        /// ErzeugeDatenObjektAus reads them back under the same name. Changing a value here
        /// therefore changes both sides together.
        /// </summary>
        private const string _KdapName = "kdap_name";
        private const string _KdapPosition = "kdap_position";

        /// <summary>
        /// The address columns come from the adre join. That join only matches rows with adre_typ =
        /// 2 and the position's rvwp_adre_ansart. When no such row exists, these columns are NULL
        /// in the result.
        /// </summary>
        private const string _AdreName1 = "adre_name1";
        private const string _AdreName2 = "adre_name2";
        private const string _AdrePlz = "adre_plz";
        private const string _AdreOrt = "adre_ort";
        private const string _AdreStrasse = "adre_strasse";
        private const string _AdreHausnummer = "adre_hausnummer";
        private const string _AdreTitel = "adre_titel";
        private const string _AdreInfix = "adre_infix";
        private const string _AdreTelefon = "adre_telefon";
        private const string _AdreEmail = "adre_email";
        private const string _AdreTelefax = "adre_telefax";
        /// <summary>
        /// The column text is "adre_Mobiltel", with a capital M. The select list and the reader
        /// both use this constant, so they always agree on the spelling.
        /// </summary>
        private const string _AdreMobiltex = "adre_Mobiltel";
        private const string _AdreFirma = "adre_firma";
        private const string _AdreFirma2 = "adre_firma2";
        private const string _AdrePofa = "adre_pofa";
        private const string _AdrePlzPofa = "adre_plzpofa";
        private const string _AdrePofaOrt = "adre_pofa_ort";

        /// <summary>
        /// Template for UpdateListeRvwp. It ends in the &lt;&lt;PlatzhalterWhere&gt;&gt; marker,
        /// which each call replaces with its key list, so this stored text itself is never run.
        /// </summary>
        private string _SqlUpdateListe;
        /// <summary>
        /// Fixed single-row update used by SpeichereFuerKundenanschreiben. Unlike the list update,
        /// it writes every column it names, including NULL values.
        /// </summary>
        private string _SqlUpdateFuerKundenanschreiben;

        /// <summary>
        /// Reads one joined result row into a new RetourePosition. Every name passed to
        /// _ErmittleWert must exist in the result of _SqlSelectAlle. The rvwp.* columns come
        /// through directly. Others come from aliases set in the select, such as kuerzel_Grund,
        /// filifiliBestand, herstnr, herstkurz, lief_kurz and lief_lief. Nullable targets like
        /// int?, DateTime? and decimal? are used for columns that may be empty.
        /// </summary>
        public override RetourePosition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // The fili_* fields come from the booking branch f, and fili_*_bestand from the stock
            // branch b. The artikel_lief_* fields come from a, the article's supplier, while
            // adresse_lief_* come from l, the supplier looked up through rvwp_key_kund. The object
            // is set to ElementStatus.Gespeichert because it was read from the database.
            var retour = new RetourePosition
            {
                rvwp_mandant = _ErmittleWert<byte>(datensatz, "rvwp_mandant"),
                rvwp_key_rvwp = _ErmittleWert<Int32>(datensatz, "rvwp_key_rvwp"),
                rvwp_retourenart = _ErmittleWert<Int16>(datensatz, "rvwp_retourenart"),
                rvwp_key_lief = _ErmittleWert<Int32>(datensatz, "rvwp_key_lief"),
                rvwp_key_agru = _ErmittleWert<Int32>(datensatz, "rvwp_key_agru"),
                rvwp_key_aaus = _ErmittleWert<byte>(datensatz, "rvwp_key_aaus"),
                rvwp_key_kund = _ErmittleWert<int>(datensatz, "rvwp_key_kund"),
                rvwp_key_kdap = _ErmittleWert<int>(datensatz, "rvwp_key_kdap"),
                rvwp_key_fili = _ErmittleWert<Int32>(datensatz, "rvwp_key_fili"),
                rvwp_key_fili_bestand = _ErmittleWert<int?>(datensatz, "rvwp_key_fili_bestand"),
                rvwp_key_pers = _ErmittleWert<Int32>(datensatz, "rvwp_key_pers"),
				rvwp_pos_ref = _ErmittleWert<byte>(datensatz, "rvwp_pos_ref"),
                rvwp_menge = _ErmittleWert<Int32>(datensatz, "rvwp_menge"),
                rvwp_bonnr = _ErmittleWert<String>(datensatz, "rvwp_bonnr"),
                rvwp_bezeichnung = _ErmittleWert<String>(datensatz, "rvwp_bezeichnung"),
                rvwp_kaufdatum = _ErmittleWert<DateTime>(datensatz, "rvwp_kaufdatum"),
                rvwp_we_datum = _ErmittleWert<DateTime?>(datensatz, "rvwp_we_datum"),
                rvwp_lieferscheinnummer = _ErmittleWert<String>(datensatz, "rvwp_lieferscheinnummer"),
                rvwp_rechnungsnummer = _ErmittleWert<String>(datensatz, "rvwp_rechnungsnummer"),
                rvwp_gesamtbestand_uebernehmen = _ErmittleWert<Boolean>(datensatz, "rvwp_gesamtbestand_uebernehmen"),
                rvwp_weite = _ErmittleWert<String>(datensatz, "rvwp_weite"),
				rvwp_schluessel_Grund = _ErmittleWert<string>(datensatz, "rvwp_schluessel_Grund"),
				rvwp_kuerzel_Grund = _ErmittleWert<string>(datensatz, "kuerzel_Grund"),
				rvwp_bezeichnung_Grund = _ErmittleWert<string>(datensatz, "rvwp_bezeichnung_Grund"),
				rvwp_schluessel_Wunsch = _ErmittleWert<string>(datensatz, "rvwp_schluessel_Wunsch"),
				rvwp_kuerzel_Wunsch = _ErmittleWert<string>(datensatz, "kuerzel_Wunsch"),
				rvwp_bezeichnung_Wunsch = _ErmittleWert<string>(datensatz, "rvwp_bezeichnung_Wunsch"),
				rvwp_schluessel_Wo = _ErmittleWert<string>(datensatz, "rvwp_schluessel_Wo"),
				rvwp_kuerzel_Wo = _ErmittleWert<string>(datensatz, "kuerzel_Wo"),
				rvwp_bezeichnung_Wo = _ErmittleWert<string>(datensatz, "rvwp_bezeichnung_Wo"),
                rvwp_erledigungsdatum = _ErmittleWert<DateTime?>(datensatz, "rvwp_erledigungsdatum"),
                rvwp_kunde_hat_ersatz = _ErmittleWert<Boolean>(datensatz, "rvwp_kunde_hat_ersatz"),
                rvwp_bestand_reduzieren = _ErmittleWert<Boolean>(datensatz, "rvwp_bestand_reduzieren"),
                rvwp_ek_brutto = _ErmittleWert<Decimal>(datensatz, "rvwp_ek_brutto"),
                rvwp_rabatt_proz = _ErmittleWert<Decimal>(datensatz, "rvwp_rabatt_proz"),
                rvwp_ek_netto = _ErmittleWert<Decimal>(datensatz, "rvwp_ek_netto"),
                rvwp_reparatur = _ErmittleWert<Decimal>(datensatz, "rvwp_reparatur"),
                rvwp_sonstiges1 = _ErmittleWert<Decimal>(datensatz, "rvwp_sonstiges1"),
                rvwp_sonstiges2 = _ErmittleWert<Decimal>(datensatz, "rvwp_sonstiges2"),
                rvwp_vk_ist_brutto = _ErmittleWert<Decimal>(datensatz, "rvwp_vk_ist_brutto"),
                rvwp_status_kunde = _ErmittleWert<byte>(datensatz, "rvwp_status_kunde"),
                rvwp_status_lieferant = _ErmittleWert<byte>(datensatz, "rvwp_status_lieferant"),
                rvwp_retourennummer = _ErmittleWert<String>(datensatz, "rvwp_retourennummer"),
                rvwp_retourennummer_kasse = _ErmittleWert<String>(datensatz, "rvwp_retourennummer_kasse"),
                rvwp_ruecksendenummer = _ErmittleWert<String>(datensatz, "rvwp_ruecksendenummer"),
                rvwp_anlagedatum = _ErmittleWert<DateTime>(datensatz, "rvwp_anlagedatum"),
                rvwp_bemerkung = _ErmittleWert<String>(datensatz, "rvwp_bemerkung"),
                rvwp_ersatztext = _ErmittleWert<String>(datensatz, "rvwp_ersatztext"),
                rvwp_reva = _ErmittleWert<String>(datensatz, "rvwp_reva"),
				rvwp_versandkosten = _ErmittleWert<decimal>(datensatz, "rvwp_versandkosten"),
				rvwp_versandkosten_mwst_proz = _ErmittleWert<decimal>(datensatz, "rvwp_versandkosten_mwst_proz"),
				rvwp_kosten_mwst_proz = _ErmittleWert<decimal>(datensatz, "rvwp_kosten_mwst_proz"),
                rvwp_kund_benachrichtigung = _ErmittleWert<Int16?>(datensatz, "rvwp_kund_benachrichtigung"),
                rvwp_kund_benachrichtigt_am = _ErmittleWert<DateTime?>(datensatz, "rvwp_kund_benachrichtigt_am"),
                rvwp_vertrauenslimit = _ErmittleWert<Boolean>(datensatz, "rvwp_vertrauenslimit"),
                rvwp_adre_ansart = _ErmittleWert<Int16>(datensatz, "rvwp_adre_ansart"),
                rvwp_status = _ErmittleWert<Byte>(datensatz, "rvwp_status"),
                rvwp_editor = _ErmittleWert<Int16>(datensatz, "rvwp_editor"),
                rvwp_editdat = _ErmittleWert<DateTime>(datensatz, "rvwp_editdat"),
                rvwp_key_grund = _ErmittleWert<int?>(datensatz, "rvwp_key_grund"),
                rvwp_key_wunsch = _ErmittleWert<int?>(datensatz, "rvwp_key_wunsch"),
                rvwp_key_wo = _ErmittleWert<int?>(datensatz, "rvwp_key_wo"),
                rvwp_bestand_gebucht = _ErmittleWert<Boolean>(datensatz, "rvwp_bestand_gebucht"),
                rvwp_antwortart = _ErmittleWert<byte?>(datensatz, "rvwp_antwortart"),
                rvwp_antwort_datum = _ErmittleWert<DateTime?>(datensatz, "rvwp_antwort_datum"),
                rvwp_gutscheinwert = _ErmittleWert<decimal?>(datensatz, "rvwp_gutscheinwert"),
                rvwp_kopfzeile = _ErmittleWert<string>(datensatz, "rvwp_kopfzeile"),
                rvwp_kunde_veroeffentlicht_am = _ErmittleWert<DateTime?>(datensatz, "rvwp_kunde_veroeffentlicht_am"),
                rvwp_key_guts = _ErmittleWert<int>(datensatz, "rvwp_key_guts"),
                rvwp_bemerkungkundenanschreiben = _ErmittleWert<string>(datensatz, "rvwp_bemerkungKundenanschreiben"),
                rvwp_retoure = _ErmittleWert<bool>(datensatz, "rvwp_retoure"),
                rvwp_reklamation = _ErmittleWert<bool>(datensatz, "rvwp_reklamation"),
                fili_fili = _ErmittleWert<decimal>(datensatz, "fili_fili"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                fili_fili_bestand = _ErmittleWert<decimal>(datensatz, "filifiliBestand"),
                fili_kurz_bestand = _ErmittleWert<string>(datensatz, "filiKurzBestand"),
                pers_kurz = _ErmittleWert<string>(datensatz, "pers_kurz"),
                pers_pers = _ErmittleWert<decimal>(datensatz, "pers_pers"),
                anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                libez = _ErmittleWert<string>(datensatz, "agru_libez"),
				artikel_lief_lief = _ErmittleWert<decimal>(datensatz, "herstnr"),
                artikel_lief_kurz = _ErmittleWert<string>(datensatz, "herstkurz"),
                lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                herstellerartnr = _ErmittleWert<string>(datensatz, "aaus_herst_anr"),
                kund_kund = _ErmittleWert<decimal>(datensatz, "kund_kund"),
				adresse_lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
				adresse_lief_lief = _ErmittleWert<decimal>(datensatz, "lief_lief"),
                adre_infix = _ErmittleWert<String>(datensatz, _AdreInfix),
                adre_titel = _ErmittleWert<String>(datensatz, _AdreTitel),
                adre_name1 = _ErmittleWert<String>(datensatz, _AdreName1),
                adre_name2 = _ErmittleWert<String>(datensatz, _AdreName2),
                adre_land = _ErmittleWert<String>(datensatz, "adre_land"),
                adre_plz = _ErmittleWert<String>(datensatz, _AdrePlz),
                adre_ort = _ErmittleWert<String>(datensatz, _AdreOrt),
                adre_strasse = _ErmittleWert<String>(datensatz, _AdreStrasse),
                adre_Hausnummer = _ErmittleWert<String>(datensatz, _AdreHausnummer),
                adre_telefon = _ErmittleWert<String>(datensatz, _AdreTelefon),
                adre_email = _ErmittleWert<String>(datensatz, _AdreEmail),
                adre_telefax = _ErmittleWert<String>(datensatz, _AdreTelefax),
                adre_mobiltel = _ErmittleWert<String>(datensatz, _AdreMobiltex),
                adre_firma = _ErmittleWert<String>(datensatz, _AdreFirma),
                adre_firma2 = _ErmittleWert<String>(datensatz, _AdreFirma2),
                adre_pofa = _ErmittleWert<String>(datensatz, _AdrePofa),
                adre_plzpofa = _ErmittleWert<String>(datensatz, _AdrePlzPofa),
                adre_pofa_ort = _ErmittleWert<String>(datensatz, _AdrePofaOrt),
                kdap_name = _ErmittleWert<string>(datensatz, _KdapName),
                kdap_position = _ErmittleWert<string>(datensatz, _KdapPosition),
				weit_bez = _ErmittleWert<String>(datensatz, "weit_bez"),
                aaus_bild_name = _ErmittleWert<String>(datensatz, "aaus_bild_name"),
				lief_retouren_konditionen = _ErmittleWert<String>(datensatz, "lief_retouren_konditionen"),
                bestand = _ErmittleWert<decimal>(datensatz, "Bestand"),
                Editor = _ErmittleWert<string>(datensatz, "benu_login"),
                GutsBetragEingeloest = _ErmittleWert<decimal>(datensatz, "guts_Betrag_eingeloest"),
                Gutscheinnummer = _ErmittleWert<string>(datensatz, "guts_nummer"),
				grps_druck = _ErmittleWert<string>(datensatz, "grps_druck"),
				GutscheinNotiz = _ErmittleWert<string>(datensatz, "guts_Bemerkung"),
				Gutscheindatum = _ErmittleWert<DateTime>(datensatz, "guts_erzeugt"),
				GutsEingeloestAm = _ErmittleWert<DateTime>(datensatz, "guts_eingeloest"),
                Status = ElementStatus.Gespeichert
            };


            return retour;
        }

        /// <summary>
        /// Works on an existing element instead of building a new one. The record is not read at
        /// all: only the element's return value is recalculated by BerechneRetourenwert, and the
        /// same instance is returned.
        /// </summary>
        protected override RetourePosition _AktualisiereDatenobjektAus(IDataRecord datensatz, RetourePosition element)
        {
            element.BerechneRetourenwert();
            return element;
        }

        /// <summary>
        /// Only stores SQL text; nothing is run here. The Bestand column is a correlated subquery.
        /// For rvwp_retourenart 1 it sums abes_m_bestand + abes_m_transfer over matching stock
        /// rows, limited to rvwp_key_fili_bestand when that key is set. For any other type the CASE
        /// has no ELSE and yields NULL. Example: stock 3+1 in one branch and 2+0 in another gives 6
        /// with no stock branch set, or 4 with the first branch set.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The short-list query reads only rvwk_mandant from rvwk, filtered by @Mandant.
            _SqlSelectKurzliste = "SELECT rvwk_mandant FROM dbo.rvwk WHERE rvwk_mandant = @Mandant";

            // Each position is joined to its article (agru, aaus), the booking branch (f) and the
            // stock branch (b), staff, customer address, width, supplier, contact person, voucher
            // and editor. Three tbst aliases resolve reason, wish and location by category.
            // rvwp_key_kund is joined both to adre/kund and to lief as l, so the same key can
            // resolve as a customer or a supplier. The l.lief_kurz and l.lief_lief columns come back
            // as lief_kurz and lief_lief.
            _SqlSelectAlle = @"SELECT rvwp.*,
       agru_anr, agru_libez, grps_groesse, aaus_bild_name,
	   b.fili_fili as filifiliBestand, b.fili_kurz as filiKurzBestand,
       f.fili_fili, f.fili_kurz,  pers_pers, pers_kurz, a.lief_lief as herstnr, a.lief_kurz as herstkurz, aaus_lianr, aaus_herst_anr,
       kund_kund, l.lief_lief, l.lief_kurz, 
       {0},
       {1},
       a.lief_retouren_konditionen,
	   {2}, 
       {3},
	   {4}, 
       {5}, 
       adre_land, 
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
       {17},
       {18}, 
       benu_login, weit_bez, 
	   g.tbst_schluessel AS rvwp_schluessel_Grund, g.tbst_bezeichnung AS rvwp_bezeichnung_Grund, g.tbst_kuerzel AS kuerzel_Grund, 
	   w.tbst_schluessel AS rvwp_schluessel_Wunsch, w.tbst_bezeichnung AS rvwp_bezeichnung_Wunsch, w.tbst_kuerzel AS kuerzel_Wunsch,
       w2.tbst_schluessel AS rvwp_schluessel_Wo, w2.tbst_bezeichnung AS rvwp_bezeichnung_Wo, w2.tbst_kuerzel AS kuerzel_Wo, guts_Betrag_eingeloest, guts_nummer, rvwp_key_guts, grps_druck, guts_Bemerkung, guts_erzeugt, guts_eingeloest,
		CASE WHEN rvwp_retourenart = 1 THEN (
			SELECT SUM(abes_m_bestand + abes_m_transfer) AS Bestand
				FROM dbo.abes
					WHERE abes_mandant = rvwp_mandant
					AND abes_pos_ref = rvwp_pos_ref
					AND abes_key_aaus = rvwp_key_aaus
					AND abes_key_agru = rvwp_key_agru
					AND (rvwp_key_fili_bestand IS NULL OR abes_key_fili = rvwp_key_fili_bestand)
		) END AS Bestand, rvwp_retoure, rvwp_reklamation
  FROM dbo.rvwp
   JOIN dbo.agru ON agru_mandant = rvwp_mandant AND agru_key_agru = rvwp_key_agru
   JOIN dbo.aaus ON aaus_mandant = rvwp_mandant AND aaus_key_agru = rvwp_key_agru AND aaus_key_aaus = rvwp_key_aaus
   LEFT JOIN dbo.fili f ON f.fili_mandant = rvwp_mandant AND f.fili_key_fili = rvwp_key_fili
   LEFT JOIN dbo.fili b ON b.fili_mandant = rvwp_mandant AND b.fili_key_fili = rvwp_key_fili_bestand
   LEFT JOIN dbo.pers ON pers_mandant = rvwp_mandant AND pers_key_pers = rvwp_key_pers
   LEFT JOIN dbo.adre ON adre_mandant = rvwp_mandant AND adre_key_adre = rvwp_key_kund AND adre_ansart = rvwp_adre_ansart AND adre_typ = 2
   LEFT JOIN dbo.weit ON weit_mandant = rvwp_mandant AND weit_weite = rvwp_weite
   LEFT JOIN dbo.lief l ON l.lief_mandant = rvwp_mandant AND l.lief_key_lief = rvwp_key_kund 
   LEFT JOIN dbo.kdap ON kdap_mandant = rvwp_mandant AND kdap_key_kund = rvwp_key_kund AND kdap_key_kdap = rvwp_key_kdap AND kdap_deldat IS NULL
   LEFT JOIN dbo.kund ON kund_mandant = rvwp_mandant AND kund_key_kund = rvwp_key_kund 
   LEFT JOIN dbo.lief a ON a.lief_mandant = rvwp_mandant  AND a.lief_key_lief = agru_key_lief
   LEFT JOIN dbo.grps ON grps_mandant = rvwp_mandant  AND grps_gg = agru_gg AND grps_pos_ref = rvwp_pos_ref
   LEFT JOIN dbo.tbst g ON g.tbst_mandant = rvwp_mandant AND g.tbst_key_tbst = rvwp_key_Grund AND g.tbst_kategorie = 'retouregruende'
   LEFT JOIN dbo.tbst w ON w.tbst_mandant  = rvwp_mandant AND w.tbst_key_tbst = rvwp_key_Wunsch AND w.tbst_kategorie = 'retourewuensche'
   LEFT JOIN dbo.tbst w2 ON w2.tbst_mandant  = rvwp_mandant AND w2.tbst_key_tbst = rvwp_key_wo AND w2.tbst_kategorie = 'retourewo'
   LEFT JOIN dbo.guts ON guts.guts_mandant = rvwp_mandant AND guts_key_guts = rvwp_key_guts 
   LEFT JOIN dbo.benu ON benu_userid = rvwp_editor
 WHERE rvwp_mandant = @Mandant";


            // Each optional field uses CASE WHEN @x IS NULL THEN the current value ELSE @x. So a
            // NULL parameter leaves that column as it is, and this statement can never clear such
            // a column to NULL. Note that rvwp_key_wunsch is fed from @Erledigung. Editor,
            // rvwp_editdat (server GETDATE), rvwp_retoure and rvwp_reklamation are always written.
            // Example: with only Versandkosten = 4.90 set, rvwp_versandkosten becomes 4.90, those
            // four columns are overwritten, and everything else keeps its value.
            _SqlUpdateListe = @"UPDATE dbo.rvwp SET 
                                rvwp_key_wo = CASE WHEN @Wo IS NULL THEN rvwp_key_wo ELSE @Wo END,
                                rvwp_erledigungsdatum = CASE WHEN @Erledigungsdatum IS NULL THEN rvwp_erledigungsdatum ELSE @Erledigungsdatum END,
                                rvwp_reva = CASE WHEN @KeyReva IS NULL THEN rvwp_reva ELSE @KeyReva END,
                                rvwp_versandkosten = CASE WHEN @Versandkosten IS NULL THEN rvwp_versandkosten ELSE @Versandkosten END,
                                rvwp_we_datum = CASE WHEN @Wareneingangsdatum IS NULL THEN rvwp_we_datum ELSE @Wareneingangsdatum END,
                                rvwp_lieferscheinnummer = CASE WHEN @Lieferscheinnr IS NULL THEN rvwp_lieferscheinnummer ELSE @Lieferscheinnr END,
                                rvwp_rechnungsnummer = CASE WHEN @Rechnungsnr IS NULL THEN rvwp_rechnungsnummer ELSE @Rechnungsnr END,
                                rvwp_bemerkung = CASE WHEN @Bemerkung IS NULL THEN rvwp_bemerkung ELSE @Bemerkung END,
                                rvwp_key_grund = CASE WHEN @KeyGrund IS NULL THEN rvwp_key_grund ELSE @KeyGrund END,
                                rvwp_key_wunsch = CASE WHEN @Erledigung IS NULL THEN rvwp_key_wunsch ELSE @Erledigung END,
                                rvwp_editor = @Editor,
                                rvwp_editdat = GETDATE(),
                                rvwp_retoure = @Retoure, 
                                rvwp_reklamation = @Reklamation
                                WHERE rvwp_mandant = @Mandant <<PlatzhalterWhere>>";

            // Writes all customer-letter columns from the position every time. rvwp_editdat takes
            // @Editdat, which comes from the application clock, not from GETDATE as in the list
            // update. The filter on Mandant and rvwp_key_rvwp limits the change to that one
            // position key.
            _SqlUpdateFuerKundenanschreiben = @"UPDATE dbo.rvwp
                                                SET rvwp_status_kunde = @RvwpStatusKunde,
                                                    rvwp_antwortart = @RvwpAntwortart,
                                                    rvwp_kunde_informiert = @RvwpKundeInformiert,
                                                    rvwp_kopfzeile = @RvwpKopfzeile,
                                                    rvwp_bemerkungkundenanschreiben = @RvwpBemerkungkundenanschreiben,
                                                    rvwp_kund_benachrichtigt_am = @BenachrichtigtAm,
                                                    rvwp_kunde_veroeffentlicht_am = @RvwpKundeVeroeffentlichtAm,
                                                    rvwp_editdat = @Editdat,
                                                    rvwp_editor = @Editor,
                                                    rvwp_retoure = @Retoure, 
                                                    rvwp_reklamation = @Reklamation
                                                 WHERE rvwp_mandant = @Mandant
                                                 AND rvwp_key_rvwp = @RvwpKeyRvwp";

        }

        /// <summary>
        /// string.Format fills {0} to {18} with the arguments in order: {0} is kdap_name, {1} is
        /// kdap_position, {2} is adre_name1, and so on to {18}, which is adre_pofa_ort. The
        /// argument order must match the placeholder positions. adre_land is written directly into
        /// the template between {5} and {6}. The template contains no other curly braces, so Format
        /// changes nothing else. It must run after _DefiniereGenerierteSqlStatements, because it
        /// rewrites _SqlSelectAlle in place.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements() => _SqlSelectAlle = string.Format(_SqlSelectAlle, _KdapName, _KdapPosition, _AdreName1, _AdreName2, _AdrePlz, _AdreOrt, _AdreStrasse, _AdreHausnummer, _AdreTitel, _AdreInfix, _AdreTelefon, _AdreEmail, _AdreTelefax, _AdreMobiltex, _AdreFirma, _AdreFirma2, _AdrePofa, _AdrePlzPofa, _AdrePofaOrt);
       

        /// <summary>
        /// Applies one RvwListenUpdate to every position whose key is in keyRvwp, within the
        /// caller's Mandant.
        /// </summary>
        public FehlerObjekt UpdateListeRvwp(ServerParameter parameter, IList<int> keyRvwp, RvwListenUpdate updateParameter)
        {
            // The parameter names built here must match the @ markers in _SqlUpdateListe.
            IDataParameter[] parameterListe = _ErstelleParameterListeFuerUpdateListe(parameter, updateParameter);
            // The integer keys are joined with commas and placed directly into the statement.
            // Example: keys 12, 15 and 40 give "AND rvwp_key_rvwp IN (12,15,40)" after WHERE
            // rvwp_mandant = @Mandant. Replace returns a new string, so the stored template keeps
            // its marker for the next call.
            string sql = _SqlUpdateListe.Replace("<<PlatzhalterWhere>>", "AND rvwp_key_rvwp IN (" + string.Join(",", keyRvwp) + ")");

            int ergebnis = Abfragen.FuehreStatementAus(parameter, sql, parameterListe, CommandType.Text);

            // Only a result of exactly 0 counts as failure. The message then includes the final
            // statement with the expanded key list. Any other value leads to the parameterless
            // FehlerObjekt, whatever it is compared with keyRvwp.Count.
            if (ergebnis == 0)
            {
                return new FehlerObjekt("RetourePositionMapper: UpdateListeRvwp Fehlgeschlagen. Statement:" + sql, null, FehlerNummer.Fehlgeschlagen);
            }

            return new FehlerObjekt();
        }

        /// <summary>
        /// Saves the customer-letter state of a single position, found by Mandant and
        /// position.rvwp_key_rvwp.
        /// </summary>
        public FehlerObjekt SpeichereFuerKundenanschreiben (ServerParameter serverParameter, RetourePosition position)
        {
            // The parameters are taken from the position when this method is called.
            // @BenachrichtigtAm is always the current time, so every save sets
            // rvwp_kund_benachrichtigt_am again.
            IDataParameter[] parameterListe = _ErstelleParameterListeFuerUpdateAnschreiben(serverParameter, position);
            int ergebnis = Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateFuerKundenanschreiben, parameterListe, CommandType.Text);

            // As in UpdateListeRvwp, only a zero result is returned as Fehlgeschlagen, and the
            // parameterless FehlerObjekt is returned otherwise.
            if (ergebnis == 0)
            {
                return new FehlerObjekt("RetourenKundenanschreibenMapper: Speichere Fehlgeschlagen. Statement:" + _SqlUpdate, null, FehlerNummer.Fehlgeschlagen);
            }

            return new FehlerObjekt();
        }

        private IDataParameter[] _ErstelleParameterListeFuerUpdateAnschreiben(ServerParameter serverParameter, RetourePosition position)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                Abfragen.ErzeugeParameter("@Editdat", DateTime.Now),
                Abfragen.ErzeugeParameter("@RvwpKeyRvwp", position.rvwp_key_rvwp),
                Abfragen.ErzeugeParameter("@BenachrichtigtAm", DateTime.Now),
                Abfragen.ErzeugeParameter("@RvwpStatusKunde", position.rvwp_status_kunde),
                Abfragen.ErzeugeParameter("@RvwpAntwortart", position.rvwp_antwortart),
                Abfragen.ErzeugeParameter("@RvwpKundeInformiert", position.rvwp_kunde_informiert),
                Abfragen.ErzeugeParameter("@RvwpKopfzeile", position.rvwp_kopfzeile),
                Abfragen.ErzeugeParameter("@RvwpBemerkung", position.rvwp_bemerkung),
                Abfragen.ErzeugeParameter("@RvwpBemerkungkundenanschreiben", position.rvwp_bemerkungkundenanschreiben),
                Abfragen.ErzeugeParameter("@RvwpKundeVeroeffentlichtAm", position.rvwp_kunde_veroeffentlicht_am),
                Abfragen.ErzeugeParameter("@Retoure", position.rvwp_retoure),
                Abfragen.ErzeugeParameter("@Reklamation", position.rvwp_reklamation)
            };
        }

        private IDataParameter[] _ErstelleParameterListeFuerUpdateListe(ServerParameter serverParameter, RvwListenUpdate updateParameter)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),                
                Abfragen.ErzeugeParameter("@Wo", updateParameter.KeyWo),
                Abfragen.ErzeugeParameter("@Erledigungsdatum", updateParameter.Erledigungsdatum),
                Abfragen.ErzeugeParameter("@Erledigung", updateParameter.Erledigung),
                Abfragen.ErzeugeParameter("@Versandkosten", updateParameter.Versandkosten),
                Abfragen.ErzeugeParameter("@Wareneingangsdatum",updateParameter.Wareneingangsdatum),
                Abfragen.ErzeugeParameter("@Lieferscheinnr", updateParameter.Lieferscheinnr),
                Abfragen.ErzeugeParameter("@Rechnungsnr", updateParameter.Rechnungsnr),
                Abfragen.ErzeugeParameter("@KeyGrund", updateParameter.KeyGrund),
                Abfragen.ErzeugeParameter("@Bemerkung", updateParameter.Bemerkung),
                Abfragen.ErzeugeParameter("@KeyReva", updateParameter.KeyReva),
                Abfragen.ErzeugeParameter("@Retoure", updateParameter.Retoure),
                Abfragen.ErzeugeParameter("@Reklamation", updateParameter.Reklamation)
            };
        }
    }
}
