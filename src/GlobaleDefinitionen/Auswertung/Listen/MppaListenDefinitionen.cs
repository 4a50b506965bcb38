/*
 * Builds a fixed lookup from list reference numbers 1 to 49 to a ListenDefinition holding a field
 * name and its table. The constructor fills every entry through _Fuege, which wraps
 * Dictionary.Add.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen.Auswertung.Listen
{
    /// <summary>
    /// The columns the article list of a marketplace price campaign can show, by list reference
    /// (Ferg.ferg_listenreferenz): the field to select and the table it comes from.
    /// </summary>
    public class MppaListenDefinitionen : Dictionary<int, ListenDefinition>
    {
        /// <summary>
        /// Every reference number is added once; a duplicate number would make Add throw
        /// ArgumentException when the object is created.
        /// </summary>
        public MppaListenDefinitionen()
        {
            // Each field name starts with its table name plus an underscore, e.g. agru_anr from
            // agru, and mapping and map have to stay in step.
            _Fuege(1, "agru_anr", "agru");
            _Fuege(2, "agru_matchcode", "agru");
            _Fuege(3, "agru_libez", "agru");
            _Fuege(4, "agru_memo", "agru");
            // References 5 to 7 take one field each from aaus, grps and lief.
            _Fuege(5, "aaus_lianr", "aaus");
            _Fuege(6, "grps_groesse", "grps");
            _Fuege(7, "lief_kurz", "lief");
            // References 8 to 12 are article attributes from attr.
            _Fuege(8, "attr_vedes_lieferantenanr", "attr");
            _Fuege(9, "attr_festpreis", "attr");
            _Fuege(10, "attr_vertriebsstatus", "attr");
            _Fuege(11, "attr_werbeartikel", "attr");
            _Fuege(12, "attr_werbemittel", "attr");
            // References 13 to 18 take the bez text of a lookup table each.
            _Fuege(13, "farb_bez", "farb");
            _Fuege(14, "trmk_bez", "trmk");
            _Fuege(15, "weit_bez", "weit");
            _Fuege(16, "wgru_bez", "wgru");
            _Fuege(17, "sais_bez", "sais");
            _Fuege(18, "matr_bez", "matr");
            _Fuege(19, "rvwp_versandkosten", "rvwp");
            _Fuege(20, "stkz_bez", "stkz");
            _Fuege(21, "kond_bez", "kond");
            _Fuege(22, "mapl_bezeichnung", "mapl");
            // References 23 to 49 all come from mpap, the bulk of the columns.
            _Fuege(23, "mpap_bestand", "mpap");
            _Fuege(24, "mpap_dispo", "mpap");
            _Fuege(25, "mpap_umsatz", "mpap");
            _Fuege(26, "mpap_umsatz_positiv", "mpap");
            _Fuege(27, "mpap_umsatz_onlinefilialen", "mpap");
            _Fuege(28, "mpap_preissprung", "mpap");
            _Fuege(29, "mpap_filialpreis", "mpap");
            _Fuege(30, "mpap_ek_brutto", "mpap");
            _Fuege(31, "mpap_ek_netto", "mpap");
            _Fuege(32, "mpap_rabatt", "mpap");
            _Fuege(33, "mpap_kalkulation", "mpap");
            _Fuege(34, "mpap_vk_soll", "mpap");
            _Fuege(35, "mpap_vk_redu", "mpap");
            _Fuege(36, "mpap_vk_mond", "mpap");
            _Fuege(37, "mpap_vk_next", "mpap");
            _Fuege(38, "mpap_vk_next_datum", "mpap");
            _Fuege(39, "mpap_vk_neu", "mpap");
            _Fuege(40, "mpap_neu_kalkulation", "mpap");
            _Fuege(41, "mpap_vk_mp", "mpap");
            _Fuege(42, "mpap_vk_soll_diff_prozent", "mpap");
            _Fuege(43, "mpap_vk_soll_diff", "mpap");
            _Fuege(44, "mpap_ab_datum", "mpap");
            _Fuege(45, "mpap_vkkond_preis", "mpap");
            _Fuege(46, "mpap_bester_preis", "mpap");
            _Fuege(47, "mpap_durchschnittspreis", "mpap");
            _Fuege(48, "mpap_anzahl", "mpap");
            _Fuege(49, "mpap_orq_prozent", "mpap");
        }

        /// <summary>
        /// A reference missing here makes the dictionary indexer throw KeyNotFoundException, so
        /// readers of unknown numbers need TryGetValue or ContainsKey.
        /// </summary>
        private void _Fuege(int listenreferenz, string feldname, string tabelle)
        {
            Add(listenreferenz, new ListenDefinition { Feldname = feldname, Tabelle = tabelle });
        }
    }
}
