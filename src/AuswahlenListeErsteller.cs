/*
 * Turns a flat, ordered list of joined selection rows (awal with branch, staff, customer and
 * address columns) into Auswahl objects, each holding the positions of one receipt. Rows are read
 * in list order. A new Auswahl starts whenever client, branch, till, till start or receipt number
 * differs from the previous row, so rows of one receipt must be adjacent. Down-payment rows add to
 * the Anzahlung of the current Auswahl, and all other rows become AuswahlPosition entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AuswahlenListeErsteller : IAuswahlenListeErsteller
    {
        /// <summary>
        /// State is kept in fields, so one instance must not be used by several threads at once.
        /// _AktuelleAuswahl is reset with the list at the start of each call.
        /// </summary>
        IList<AuswahlAbbildung> _AuswahlAbbildungsListe;
        /// <summary>
        /// Each call replaces this with a new list, so a list already returned is not changed by
        /// later calls.
        /// </summary>
        IList<Auswahl> _Auswahlenliste;
        Auswahl _AktuelleAuswahl;

        /// <summary>
        /// Null or empty input returns a new empty list.
        /// </summary>
        public IList<Auswahl> ErstelleAuswahlenListe(IList<AuswahlAbbildung> auswahlAbbildungsListe)
        {
            _ErstelleNeueAuswahlenListe();

            if (!_KannAuswahlenListeErstelltWerden(auswahlAbbildungsListe))
            {
                return _Auswahlenliste;
            }

            _UebernehmeAuswahlAbbildungsListe(auswahlAbbildungsListe);
            _ErstelleAuswahlenListe();

            return _Auswahlenliste;
        }

        private void _ErstelleNeueAuswahlenListe()
        {
            _Auswahlenliste = new List<Auswahl>();
            _AktuelleAuswahl = null;
        }

        private void _UebernehmeAuswahlAbbildungsListe(IList<AuswahlAbbildung> auswahlAbbildungsListe)
        {
            _AuswahlAbbildungsListe = auswahlAbbildungsListe;
        }

        private void _ErstelleAuswahlenListe()
        {
            // A null row in the list would be dereferenced in _SollEineNeueAuswahlErstelltWerden.
            foreach (AuswahlAbbildung auswahlPosition in _AuswahlAbbildungsListe)
            {
                _Verarbeite(auswahlPosition);
            }
        }

        /// <summary>
        /// The grouping check runs first, so a down-payment row that starts a new receipt still
        /// creates the Auswahl, which may then have no positions.
        /// </summary>
        private void _Verarbeite(AuswahlAbbildung auswahlPosition)
        {
            if (_SollEineNeueAuswahlErstelltWerden(auswahlPosition))
            {
                _ErstelleNeueAuswahl(auswahlPosition);
            }

            if (_IstEineAnzahlung(auswahlPosition))
            {
                // Down payments of one receipt accumulate, e.g. rows of 50 and 30 raise Anzahlung
                // by 80.
                _AktuelleAuswahl.Anzahlung += auswahlPosition.awal_vk_akt;
                return;
            }

            _AktuelleAuswahl.Positionen.Add(_ErstelleAuswahlPosition(auswahlPosition));
        }

        /// <summary>
        /// Example: receipt numbers 10, 10, 11, 10 in a row give three Auswahl objects, because the
        /// last 10 follows 11.
        /// </summary>
        private bool _SollEineNeueAuswahlErstelltWerden(AuswahlAbbildung auswahlAbbildung)
        {
            return _AktuelleAuswahl == null || _AktuelleAuswahl.Mandant != auswahlAbbildung.awal_mandant
                   || _AktuelleAuswahl.KeyFili != auswahlAbbildung.fili_key_fili || _AktuelleAuswahl.Kasse != auswahlAbbildung.awal_kasse
                   || _AktuelleAuswahl.Kassenstart != auswahlAbbildung.awal_key_kast || _AktuelleAuswahl.Bon != auswahlAbbildung.awal_bonnr;
        }

        private bool _IstEineAnzahlung(AuswahlAbbildung auswahlAbbildung)
        {
            // All three conditions must hold. A row with pos_ref 255 but a non-zero agru or aaus
            // key becomes a position flagged as Furnitur.
            return auswahlAbbildung.awal_key_agru == 0 && auswahlAbbildung.awal_key_aaus == 0 && auswahlAbbildung.awal_pos_ref == 255;
        }

        private AuswahlPosition _ErstelleAuswahlPosition(AuswahlAbbildung auswahlAbbildung)
        {
            // This runs before the position is built, so the Auswahl takes its receipt number from
            // its position rows and never from down-payment rows.
            _SetzeBelegnummerInDerAktuellenAuswahl(auswahlAbbildung);

            return new AuswahlPosition
            {
                KeyAgru = auswahlAbbildung.awal_key_agru,
                Artikel = _IstEineFurnitur(auswahlAbbildung) ? auswahlAbbildung.awal_anr : auswahlAbbildung.agru_anr,
                KeyAaus = auswahlAbbildung.awal_key_aaus,
                Groesse = auswahlAbbildung.grps_groesse,
                DruckGroesse = auswahlAbbildung.grps_druck,
                Herstellerartikelnr = auswahlAbbildung.aaus_lianr,
                Hersteller = auswahlAbbildung.lief_kurz,
                KeyLief = auswahlAbbildung.lief_key_lief,
                BonPosition = auswahlAbbildung.awal_bonpos,
                Rueckgabedatum = auswahlAbbildung.awal_rueckgabe_datum,
                AusgeliehenAm = auswahlAbbildung.awal_ausgabe_datum,
                VkWert = auswahlAbbildung.awal_vk_akt,
                VkSoll = auswahlAbbildung.awal_vk_soll,
                Menge = auswahlAbbildung.awal_menge,
                AuswahlStatus = auswahlAbbildung.awal_Offen,
                OffeneMenge = auswahlAbbildung.awal_menge_offen,
                Furnitur = _IstEineFurnitur(auswahlAbbildung),
                PosRef = auswahlAbbildung.awal_pos_ref,
                HerstellerNr = auswahlAbbildung.lief_lief,
                InRechnung = _IstInRechnung(auswahlAbbildung),
                Modell = _ErmittleModellFuer(auswahlAbbildung)
            };
        }

        private string _ErmittleModellFuer(AuswahlAbbildung auswahlAbbildung)
        {
            if (_IstEineFurnitur(auswahlAbbildung))
            {
                return auswahlAbbildung.furn_bez;
            }

            return auswahlAbbildung.agru_libez;
        }

        private void _SetzeBelegnummerInDerAktuellenAuswahl(AuswahlAbbildung auswahlAbbildung)
        {
            if (_MussDieBelegnummerEingefuegtWerden(auswahlAbbildung))
            {
                _AktuelleAuswahl.BelegNummer = auswahlAbbildung.awal_belegnummer;
            }
        }

        /// <summary>
        /// Any non-empty belegnummer marks the position as invoiced.
        /// </summary>
        private static bool _IstInRechnung(AuswahlAbbildung auswahlAbbildung)
        {
            return !String.IsNullOrEmpty(auswahlAbbildung.awal_belegnummer);
        }

        /// <summary>
        /// Rows "", "R1", "R2" trace as follows: "" is stored because nothing is set yet, "R1"
        /// replaces the empty value, and "R2" is ignored. Null never overwrites.
        /// </summary>
        private bool _MussDieBelegnummerEingefuegtWerden(AuswahlAbbildung auswahlAbbildung)
        {
            if (auswahlAbbildung.awal_belegnummer == null)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(_AktuelleAuswahl.BelegNummer))
            {
                return false;
            }

            return true;
        }

        private static bool _IstEineFurnitur(AuswahlAbbildung auswahlAbbildung)
        {
            return auswahlAbbildung.awal_pos_ref >= 255;
        }

        /// <summary>
        /// The Auswahl is added to the list at once, and later rows change it through
        /// _AktuelleAuswahl.
        /// </summary>
        private void _ErstelleNeueAuswahl(AuswahlAbbildung auswahlAbbildung)
        {
            _ErstelleAktuelleAuswahl(auswahlAbbildung);
            _Auswahlenliste.Add(_AktuelleAuswahl);
        }

        private void _ErstelleAktuelleAuswahl(AuswahlAbbildung auswahlAbbildung)
        {
            // Header data comes only from the first row of a group, so differing customer or
            // address values in later rows of the same receipt are ignored.
            _AktuelleAuswahl = new Auswahl
            {
                Mandant = auswahlAbbildung.awal_mandant,
                KeyFili = auswahlAbbildung.fili_key_fili,
                FilialNr = auswahlAbbildung.fili_fili,
                Filiale = auswahlAbbildung.fili_kurz,
                Land = auswahlAbbildung.fili_land,
                KeyPers = auswahlAbbildung.awal_key_pers,
                Verkaeufer = auswahlAbbildung.pers_kurz,
                VerkaeuferNr = auswahlAbbildung.pers_pers,
                KeyKund = auswahlAbbildung.kund_key_kund,
                Kundennr = auswahlAbbildung.kund_kund,
                Kunde = auswahlAbbildung.kund_kurz,
                KeyAnrede = (decimal?)auswahlAbbildung.adre_anre,
                Anrede = auswahlAbbildung.anre_kurz,
                Ort = auswahlAbbildung.adre_ort,
                Telefon = auswahlAbbildung.adre_telefon,
                Email = auswahlAbbildung.adre_email,
                Kassenstart = auswahlAbbildung.awal_key_kast,
                Kasse = auswahlAbbildung.awal_kasse,
                Bon = auswahlAbbildung.awal_bonnr,
                Firma = auswahlAbbildung.adre_firma,
                Firma2 = auswahlAbbildung.adre_firma2,
                Titel = auswahlAbbildung.adre_titel,
                Name1 = auswahlAbbildung.adre_name1,
                Name2 = auswahlAbbildung.adre_name2,
                Pofa = auswahlAbbildung.adre_pofa,
                Plzpofa = auswahlAbbildung.adre_plzpofa,
                PofaOrt = auswahlAbbildung.adre_pofa_ort,
                Strasse = auswahlAbbildung.adre_strasse,
                Hausnummer = auswahlAbbildung.adre_hausnummer,
                Plz = auswahlAbbildung.adre_plz,
                KundenLand = auswahlAbbildung.adre_land,
                KundenLandBez = auswahlAbbildung.land_bez,
                KdapPosition = auswahlAbbildung.kdap_position,
                KdapName = auswahlAbbildung.kdap_name,
                KeyKdap = auswahlAbbildung.awal_key_kdap,
                Infix = auswahlAbbildung.adre_infix,
                Initials = auswahlAbbildung.adre_Initials,
                Positionen = new ObservableCollection<AuswahlPosition>()
            };
        }

        private bool _KannAuswahlenListeErstelltWerden(IList<AuswahlAbbildung> auswahlAbbildungsListe)
        {
            return auswahlAbbildungsListe != null && auswahlAbbildungsListe.Count > 0;
        }
    }
}
