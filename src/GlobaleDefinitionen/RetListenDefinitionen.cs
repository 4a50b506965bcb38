/*
 * Turns one table of field and join-key pairs into the list definitions of the returns overview. A
 * row's position fixes its list reference, and the first five rows carry ImmerHinzufuegen.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The columns the returns overview can show, by list reference (ferg_listenreferenz): the
    /// field of the SELECT and the key of its join in FilterJoinsRvwp. The key, the article, its
    /// variant (the joins of colour and the other aaus columns need it) and the two states are
    /// part of every statement.
    /// </summary>
    public class RetListenDefinitionen : Dictionary<int, ListenDefinition>
    {
        /// <summary>
        /// Each row pairs the field as the SELECT writes it with the alias of its join. One table
        /// can appear under several aliases (lief l and lief h, tbst g, w and o, fili v and fili
        /// b), so fields of the same table can come from different joins. Rows must keep their
        /// order, because inserting one shifts the list reference of every later row.
        /// </summary>
        private static readonly string[,] _Spalten =
        {
            { "rvwp_key_rvwp", "rvwp" }, { "agru_key_agru", "agru" }, { "rvwp_status_kunde", "rvwp" }, { "rvwp_status_lieferant", "rvwp" },
            { "aaus_key_aaus", "aaus" }, { "aaus_bild_name", "aaus" }, { "rvwp_anlagedatum", "rvwp" }, { "rvwp_key_lief", "rvwp" },
            { "Lieferant", "lief l" }, { "LieferantKurz", "lief l" }, { "HerstellerKurz", "lief h" }, { "agru_anr", "agru" },
            { "grps_groesse", "grps" }, { "aaus_lianr", "aaus" }, { "agru_libez", "agru" }, { "farb_bez", "farb" },
            { "sais_bez", "sais" }, { "weit_bez", "weit" }, { "rvwp_erledigungsdatum", "rvwp" }, { "aaus_OrderNr", "aaus" },
            { "kdap_name", "kdap" }, { "pers_kurz", "pers" }, { "rvwp_bemerkung", "rvwp" }, { "FilialeVerkauf", "fili v" },
            { "rvwp_menge", "rvwp" }, { "rvwp_ek_netto", "rvwp" }, { "rvwp_vk_ist_brutto", "rvwp" }, { "rvwp_kunde_hat_ersatz", "rvwp" },
            { "rvwp_reparatur", "rvwp" }, { "adre_telefon", "adre" }, { "adre_email", "adre" }, { "benu_login", "benu b1" },
            { "rvwp_editdat", "rvwp" }, { "rvwp_retourennummer", "rvwp" }, { "rvwp_retourennummer_kasse", "rvwp" }, { "rvwp_retourenart", "rvwp" },
            { "l.lief_retouren_konditionen", "lief l" }, { "rvwp_vertrauenslimit", "rvwp" }, { "rvwp_bestand_reduzieren", "rvwp" }, { "Grund", "tbst g" },
            { "Erledigung", "tbst w" }, { "Wo", "tbst o" }, { "rvwp_retouren_posnr", "rvwp" }, { "rvwp_sonstiges1", "rvwp" },
            { "rvwp_sonstiges2", "rvwp" }, { "rvwp_kunde_informiert", "rvwp" }, { "rvwp_gutschriftswert", "rvwp" }, { "rvwp_antwort_datum", "rvwp" },
            { "filialeBestandsverschiebung", "fili b" }, { "rvwp_bestand_gebucht", "rvwp" }, { "adre_firma", "adre" }, { "adre_firma2", "adre" },
            { "adre_name1", "adre" }, { "adre_name2", "adre" }, { "rvwp_key_kund", "rvwp" }, { "kund_kund", "kund" },
            { "rvwp_bonnr", "rvwp" }, { "rvwp_we_datum", "rvwp" }, { "rvwp_lieferscheinnummer", "rvwp" }, { "rvwp_versandkosten", "rvwp" },
            { "guts_nummer", "guts" }, { "rvwp_antwortart", "rvwp" }, { "rvwp_gutscheinwert", "rvwp" }, { "rvwp_kunde_veroeffentlicht_am", "rvwp" },
            { "rvwp_kund_benachrichtigt_am", "rvwp" }, { "rvwp_retoure", "rvwp" }, { "rvwp_reklamation", "rvwp" }, { "Veroeffentlicher", "rvwb" },
            { "Veroeffentlichungsdatum", "rvwb" }, { "rvwp_key_rvwp_ursprung", "rvwp" }
        };

        public RetListenDefinitionen()
        {
            // Trace: i = 0 gives reference 1 for rvwp_key_rvwp, and i = 4 gives reference 5 for
            // aaus_key_aaus, the last with ImmerHinzufuegen true. i = 5 gives reference 6 for
            // aaus_bild_name with false, and the 70 rows give references 1 to 70.
            for (int i = 0; i < _Spalten.GetLength(0); i++)
                Add(i + 1, new ListenDefinition { Feldname = _Spalten[i, 0], Tabelle = _Spalten[i, 1], ImmerHinzufuegen = i < 5 });
        }
    }
}
