/*
 * Checks the transfer mappers against one shared data set from _Transfers: two delivery notes
 * between branches Nord and Sued for one article variant, with open, received and rebooked
 * positions. TrfsPositionMapper is queried by filter parameters, note numbers and position lists,
 * and it writes a CSV export. TfLieferscheinMapper groups a note's sizes and finds notes by
 * barcode or storage place. LsbpMapper reads positions with their bkor bookings, also split over
 * several queries, and LsbdMapper and LsbkMapper go through save, update, read and delete. Every
 * mapper here is initialised with Db before its first call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Enum.Transferbeleg;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class TransferTests : DatenbankTest
    {
        /// <summary>
        /// Booking time of all positions.
        /// </summary>
        private static readonly DateTime Gebucht = new DateTime(2026, 3, 1, 10, 30, 0);
        /// <summary>
        /// Receipt time three days later; the received position's lsbp_editdat is set to it.
        /// </summary>
        private static readonly DateTime Empfangen = new DateTime(2026, 3, 4, 16, 0, 0);

        /// <summary>
        /// Article 500/1 (sizes 3 = "42", 4 = "43", EAN 4001234567890 on 4) at storage place L-01.
        /// Note LS-1 from Nord (1) to Sued (2): size 3 twice with 2 open, size 4 once, received;
        /// note LS-2 from Sued to Nord: size 3 once open, a reorder booking.
        /// </summary>
        private void _Transfers()
        {
            // Branch keys 1 and 2 give the names Nord and Sued expected as VonFiliale and
            // AnFiliale.
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 1, 10, 'Nord'), (1, 2, 20, 'Sued')");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_gg, agru_key_lief, agru_key_saison, agru_warengrp) VALUES (1, 500, 'A-500', 'Sneaker', 12, 10, 3, 'H12')");
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_bild_name, aaus_lagerplatz) VALUES (1, 500, 1, 'LI-77', 'b.jpg', 'L-01')");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_kurz) VALUES (1, 10, 'Hersteller AG')");
            Sql("INSERT dbo.lage (lage_mandant, lage_lagerplatz) VALUES (1, 'L-01')");
            Sql("INSERT dbo.sais (sais_mandant, sais_key_saison) VALUES (1, 3)");
            // Size group 12: pos_ref 3 prints '42' and pos_ref 4 prints '43'.
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_int_pos, grps_druck) VALUES (1, 12, 3, 1, '42'), (1, 12, 4, 2, '43')");
            // A cleaned EAN for size 4 only, which the barcode search below finds.
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_pos_ref, aean_ean13_bereinigt) VALUES (1, 500, 1, 4, '4001234567890')");
            // Base price 59.9 for branch 0; VkAktWert below equals Offen times this price.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt) VALUES (1, 500, 1, 0, 10, @p0, 59.9)", new DateTime(2026, 1, 1));
            // Header 100 by editor 7, whose login 'mueller' appears as Benutzer.
            Sql("INSERT dbo.lsbk (lsbk_mandant, lsbk_djobnr, lsbk_key_lsbk, lsbk_ls_benutzer, lsbk_status, lsbk_editor, lsbk_editdat) VALUES (1, 1, 100, 'PAKET-1', 0, 7, @p0)", Gebucht);
            Sql("INSERT dbo.benu (benu_userid, benu_login) VALUES (7, 'mueller'), (8, 'schulz')");
            // Bookings 900 and 901 have buchart 5 and 902 has buchart 30; 901 has no bebw number,
            // which is read back as 0.
            Sql("INSERT dbo.bkor (bkor_mandant, bkor_nummer, bkor_bebw_nummer, bkor_buchart, bkor_budat) VALUES (1, 900, 55, 5, @p0), (1, 901, NULL, 5, @p0), (1, 902, 56, 30, @p0)", Gebucht);
            // In LS-1, positions 1 and 2 are size 3 with one open each, and position 3 is size 4
            // with nothing open, edited at Empfangen. LS-2 belongs to header 101, editor 8 and
            // booking 902.
            Sql("INSERT dbo.lsbp (lsbp_mandant, lsbp_key_lsbk, lsbp_key_lsbp, lsbp_key_fili_von, lsbp_key_fili_an, lsbp_key_agru, lsbp_key_aaus, lsbp_ls_artikel, lsbp_pos_ref, lsbp_menge, lsbp_menge_offen, lsbp_bkor_nummer, lsbp_editor, lsbp_editdat, lsbp_anlagedatum, lsbp_anlageeditor) VALUES " +
                "(1, 100, 1, 1, 2, 500, 1, 'LS-1', 3, 1, 1, 900, 7, @p0, @p0, 7), (1, 100, 2, 1, 2, 500, 1, 'LS-1', 3, 1, 1, 900, 7, @p0, @p0, 7), " +
                "(1, 100, 3, 1, 2, 500, 1, 'LS-1', 4, 1, 0, 901, 7, @p1, @p0, 7), (1, 101, 1, 2, 1, 500, 1, 'LS-2', 3, 1, 1, 902, 8, @p0, @p0, 8)", Gebucht, Empfangen);
        }

        private TrfsPositionMapper _TrfsMapper()
        {
            var mapper = new TrfsPositionMapper();
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        [Fact]
        public void HoleAlleTransferPositionenFuer_Filter_gibt_Positionen_mit_Status_Wert_und_Empfang()
        {
            _Transfers();
            // Adds branch prices 49.9 and 39.9; the expected value below shows they are not used.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt) VALUES (1, 500, 1, 1, 10, @p0, 49.9), (1, 500, 1, 2, 5, @p1, 39.9)", new DateTime(2026, 2, 1), new DateTime(2026, 1, 1));

            // Warengruppe 'H' matches agru_warengrp 'H12'; KeyFiliVon 1 excludes LS-2.
            var positionen = _TrfsMapper().HoleAlleTransferPositionenFuer(Server, new TrfsAuswahlFilterParameter { KeyFiliVon = 1, KeyLief = 10, KeySaison = 3, Warengruppe = "H" });

            // The two size-3 rows of LS-1 come back as one position, giving 2 results in total.
            Assert.Equal(2, positionen.Count);
            TrfsPosition offen = positionen.Single(p => p.PosRef == 3);
            // Menge and Offen of 2 sum both rows, and 119.8 is 2 × 59.9.
            Assert.Equal((StatusTransfer.Offen, 2, 2, 119.8m, "42", "Nord", "Sued", "mueller", "PAKET-1", Gebucht, (DateTime?)null),
                (offen.StatusTransfer, offen.Menge, offen.Offen, offen.VkAktWert, offen.Groesse, offen.VonFiliale, offen.AnFiliale, offen.Benutzer, offen.PaketLieferscheinnummer, offen.Buchungsdatum, offen.Empfangen));
            TrfsPosition empfangen = positionen.Single(p => p.PosRef == 4);
            // For the received position, 0 open gives 0 × 59.9 = 0; Empfangen holds only the date
            // part.
            Assert.Equal((StatusTransfer.Empfangen, 0m, Empfangen.Date, 2), (empfangen.StatusTransfer, empfangen.VkAktWert, empfangen.Empfangen, empfangen.Tage));
        }

        [Fact]
        public void TransferFilter_waehlt_nach_Beleg_Datum_Herstellernummer_und_Kontrollkaestchen()
        {
            _Transfers();
            var mapper = _TrfsMapper();
            // Formats the results as sorted 'note/pos_ref' pairs.
            Func<TrfsAuswahlFilterParameter, string> belege = f => string.Join(",", mapper.HoleAlleTransferPositionenFuer(Server, f).Select(p => p.ArtikelLieferscheinnummer + "/" + p.PosRef).OrderBy(x => x));

            // With no criteria, all three groups are returned.
            Assert.Equal("LS-1/3,LS-1/4,LS-2/3", belege(new TrfsAuswahlFilterParameter()));
            // Transfer selects the open positions, including the rebooked one of LS-2.
            Assert.Equal("LS-1/3,LS-2/3", belege(new TrfsAuswahlFilterParameter { Transfer = true }));
            // Empfangen selects the received size 4; 'LI*' matches aaus_lianr 'LI-77'.
            Assert.Equal("LS-1/4", belege(new TrfsAuswahlFilterParameter { Empfangen = true, HerstellerArtikelnummer = "LI*" }));
            // A note number yields only the open position of LS-1, not its received one.
            Assert.Equal("LS-1/3", belege(new TrfsAuswahlFilterParameter { Belegnummer = "LS-1" }));
            // LS-1/4 is included although its lsbp_editdat, Empfangen, lies after DatumBis.
            Assert.Equal("LS-1/3,LS-1/4,LS-2/3", belege(new TrfsAuswahlFilterParameter { DatumVon = Gebucht.Date, DatumBis = Gebucht.AddHours(1), Transfer = true, Empfangen = true }));
            // A start date one day after all bookings leaves nothing.
            Assert.Equal("", belege(new TrfsAuswahlFilterParameter { DatumVon = Gebucht.AddDays(1) }));
            // Only notes of editor 7 are returned; LS-2 by editor 8 drops out.
            Assert.Equal("LS-1/3,LS-1/4", belege(new TrfsAuswahlFilterParameter { MeineTransferscheine = true, KeyAgru = 500 }));
            // LS-2, bound for branch 1 and booked with buchart 30, reports Umbestellt.
            Assert.Equal(StatusTransfer.Umbestellt, mapper.HoleAlleTransferPositionenFuer(Server, new TrfsAuswahlFilterParameter { KeyFiliAn = 1 }).Single().StatusTransfer);
        }

        [Fact]
        public void HoleAlleTransferPositionenFuer_Belegnummern_und_HoleTransferPositionenFuer_Positionen()
        {
            _Transfers();
            var mapper = _TrfsMapper();

            // The unknown 'LS-9' adds nothing.
            var belege = mapper.HoleAlleTransferPositionenFuer(Server, new List<string> { "LS-2", "LS-9" });
            Assert.Equal(("LS-2", "Sued", StatusTransfer.Umbestellt), (belege.Single().ArtikelLieferscheinnummer, belege.Single().VonFiliale, belege.Single().StatusTransfer));

            // The pair LS-1/9 has no row and adds nothing.
            var positionen = mapper.HoleTransferPositionenFuer(Server, new List<TrfsPosition>
            {
                new TrfsPosition { ArtikelLieferscheinnummer = "LS-2", PosRef = 3 },
                new TrfsPosition { ArtikelLieferscheinnummer = "LS-1", PosRef = 4 },
                new TrfsPosition { ArtikelLieferscheinnummer = "LS-1", PosRef = 9 }
            });
            // Size 43 of LS-1 has nothing open; size 42 of LS-2 has one open.
            Assert.Equal(new[] { "LS-1/43/0", "LS-2/42/1" }, positionen.Select(p => p.ArtikelLieferscheinnummer + "/" + p.Groesse + "/" + p.Offen).OrderBy(x => x));
        }

        [Fact]
        public void ErmittleUndSchreibeDaten_schreibt_die_Transfer_CSV_Datei()
        {
            _Transfers();
            // Unique temp file; the finally block removes it even when an assert fails.
            string datei = Path.Combine(Path.GetTempPath(), "trfs-" + Guid.NewGuid() + ".csv");
            try
            {
                // KeyFiliVon 2 leaves only LS-2.
                FehlerObjekt fehler = _TrfsMapper().ErmittleUndSchreibeDaten(Server, new TrfsAuswahlFilterParameter { KeyFiliVon = 2 }, datei);

                Assert.False(fehler.HatFehler());
                string[] zeilen = File.ReadAllLines(datei);
                // One header line plus one data line.
                Assert.Equal(2, zeilen.Length);
                Assert.Equal("\"Von Filiale\";\"An Filiale\";\"Status\";\"Artikelnr.\";\"Herstellerartikelnummer\";\"Hersteller\";\"Menge\";\"Offen\";\"VK akt.\";\"Belegnummer\";\"Buchungsdatum\";\"Uhrzeit\";\"Tage\";\"Benutzer\";\"Lagerplatz\"", zeilen[0]);
                string[] felder = zeilen[1].Split(';');
                // Texts are quoted, numbers are bare with a decimal comma, and date and time are
                // separate fields.
                Assert.Equal("\"Sued\";\"Nord\";\"Umbestellt\";\"A-500\";\"LI-77\";\"Hersteller AG\";1;1;59,9;\"LS-2\";01.03.2026;10:30:00", string.Join(";", felder.Take(12)));
                // Field 12, Tage, is left out of both comparisons.
                Assert.Equal("\"schulz\";\"L-01\"", string.Join(";", felder.Skip(13)));
                // For a null record, both constructors produce the same line.
                Assert.Equal(new TrfsExportSatzErsteller().ErstelleZeileAus(null), new TrfsExportSatzErsteller(new WinWaResourcenManager()).ErstelleZeileAus(null));
            }
            finally
            {
                File.Delete(datei);
            }
        }

        [Fact]
        public void TfLieferscheinMapper_fasst_die_Groessen_eines_Artikels_zusammen()
        {
            _Transfers();
            var mapper = new TfLieferscheinMapper();
            mapper.InitialisiereMapper(Db);

            // LS-1 is found with receiving branch 2; the same note for branch 1 gives null below.
            TfLieferschein lieferschein = mapper.HoleLieferscheinFuer(Server, "LS-1", 2);
            // Menge 3 counts the three rows, and MengeOffen 2 is 1 + 1 + 0.
            Assert.Equal(("LS-1", 100, 1, 2, 3, 2), (lieferschein.LieferscheinNr, lieferschein.KeyLsbk, lieferschein.VonKeyFili, lieferschein.AnKeyFili, lieferschein.Artikel.Menge, lieferschein.Artikel.MengeOffen));
            // Sizes are kept per row, so 42 appears twice.
            Assert.Equal(new[] { "42", "42", "43" }, lieferschein.Artikel.Groessen.Select(g => g.Groesse).OrderBy(x => x));
            Assert.Equal(new[] { "001000000500001003", "001000000500001003", "001000000500001004" }, lieferschein.Artikel.Groessen.Select(g => g.IposBarcode).OrderBy(x => x));
            // The article takes the barcode of its first size and the storage place of its
            // variant.
            Assert.Equal((lieferschein.Artikel.Groessen[0].IposBarcode, "L-01"), (lieferschein.Artikel.IposBarcode, lieferschein.Artikel.Lagerplatz));
            Assert.Null(mapper.HoleLieferscheinFuer(Server, "LS-1", 1));

            // Moves LS-2 to a new variant 2; its barcode changes from ...001003 to ...002003.
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lagerplatz) VALUES (1, 500, 2, 'L-01')");
            Sql("UPDATE dbo.lsbp SET lsbp_key_aaus = 2 WHERE lsbp_ls_artikel = 'LS-2'");
            Assert.Equal("001000000500002003", mapper.HoleLieferscheinFuer(Server, "LS-2", 1).Artikel.IposBarcode);
        }

        [Fact]
        public void TfLieferscheinMapper_sucht_ueber_Artikelbarcode_und_Lagerplatz_die_offenen_Positionen_der_Filiale()
        {
            // A mandant-2 row of the same size group; the single size found below shows it is not
            // picked up.
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_int_pos, grps_druck) VALUES (2, 12, 9, 1, 'XL')");
            _Transfers();
            var mapper = new TfLieferscheinMapper();
            mapper.InitialisiereMapper(Db);

            // The barcode of variant 1, size 3 finds LS-1 for branch 2, with 2 open.
            TfLieferschein haus = mapper.HoleLieferscheinUeberArtikel(Server, "001000000500001003", 2).Single();
            Assert.Equal(("LS-1", 2, "Hersteller AG"), (haus.LieferscheinNr, haus.Artikel.MengeOffen, haus.Artikel.Hersteller));
            // The EAN belongs to size 4 and LS-2 carries only size 3, yet the lookup for branch 1
            // returns LS-2.
            Assert.Equal("LS-2", mapper.HoleLieferscheinUeberArtikel(Server, "4001234567890", 1).Single().LieferscheinNr);

            // Branch 5 has no transfers: one entry with a null note number and size 42, pos_ref 3.
            TfLieferschein ohneTransfer = mapper.HoleLieferscheineUeberLagerplatz(Server, "L-01", 5).Single();
            Assert.Equal((null, "42", (byte)3, "A-500"), (ohneTransfer.LieferscheinNr, ohneTransfer.Artikel.Groessen.Single().Groesse, ohneTransfer.Artikel.Groessen.Single().PosRef, ohneTransfer.Artikel.Artikelnummer));
            // For branch 1, the storage place leads to the open note LS-2.
            Assert.Equal("LS-2", mapper.HoleLieferscheineUeberLagerplatz(Server, "L-01", 1).Single().LieferscheinNr);
        }

        [Fact]
        public void LsbpMapper_holt_Positionen_eines_Lieferscheins_mit_Buchung()
        {
            _Transfers();
            var mapper = new LsbpMapper();
            mapper.InitialisiereMapper(Db);

            var positionen = mapper.HolePositionenFuer(Server, "LS-1");

            // Booking 900 gives bebw 55 twice; 901 with NULL gives 0.
            Assert.Equal(new[] { 55, 55, 0 }, positionen.OrderBy(p => p.lsbp_key_lsbp).Select(p => p.BkorBebwNr));
            // Position 3 carries buchart 5 and its own edit date.
            Assert.Equal((5, Empfangen), (positionen.Single(p => p.lsbp_key_lsbp == 3).BkorBuchart, positionen.Single(p => p.lsbp_key_lsbp == 3).lsbp_editdat));
            // A null note number yields an empty list.
            Assert.Empty(mapper.HolePositionenFuer(Server, null));
        }

        [Fact]
        public void LsbpMapper_holt_Versand_und_Empfangspositionen_in_Teilabfragen()
        {
            _Transfers();
            // A limit of 2 with three search entries splits the lookup into more than one query.
            var mapper = new LsbpMapper { MaxPositionenProAbfrage = 2 };
            mapper.InitialisiereMapper(Db);
            var gesucht = new List<TrfsPosition>
            {
                new TrfsPosition { KeyAgru = 500, KeyAaus = 1, VonKeyFili = 2, AnKeyFili = 1, ArtikelLieferscheinnummer = "LS-2", PosRef = 3 },
                new TrfsPosition { KeyAgru = 500, KeyAaus = 1, VonKeyFili = 1, AnKeyFili = 2, ArtikelLieferscheinnummer = "LS-1", PosRef = 4 },
                new TrfsPosition { KeyAgru = 500, KeyAaus = 1, VonKeyFili = 1, AnKeyFili = 2, ArtikelLieferscheinnummer = "LS-1", PosRef = 3 }
            };

            // The LS-1 size-3 entry matches two rows.
            Assert.Equal(new[] { "100/1", "100/2", "101/1" }, mapper.HoleVersandPositionenFuer(Server, gesucht).Select(p => p.lsbp_key_lsbk + "/" + p.lsbp_key_lsbp).OrderBy(x => x));
            // Only the received position counts as a receipt.
            Assert.Equal("100/3", mapper.HoleEmpfangPositionenFuer(Server, gesucht).Select(p => p.lsbp_key_lsbk + "/" + p.lsbp_key_lsbp).Single());
            // The split queries report no error.
            Assert.False(mapper.AktuelleFehlermeldungen.HatFehler());
        }

        [Fact]
        public void LsbdMapper_und_LsbkMapper_speichern_aendern_lesen_und_loeschen()
        {
            var lsbd = new LsbdMapper();
            lsbd.InitialisiereMapper(Db);
            var druck = new Lsbd { lsbd_mandant = 1, lsbd_djobnr = 4, lsbd_ls_artikel = "LS-1", lsbd_editor = 7, lsbd_editdat = Gebucht };
            lsbd.Speichere(Server, druck);
            druck.lsbd_editor = 9;
            // The second save updates the same key, so one row remains, with the new editor and
            // the original edit date.
            lsbd.Speichere(Server, druck);
            Assert.Equal((9, Gebucht), (lsbd.HoleAlle(Server).Single().lsbd_editor, lsbd.HoleAlle(Server).Single().lsbd_editdat));
            lsbd.Loesche(Server, druck);
            Assert.Empty(lsbd.HoleAlle(Server));
            // An empty lsbd_ls_artikel counts as a missing key.
            Assert.Throws<ArgumentException>(() => lsbd.Speichere(Server, new Lsbd { lsbd_mandant = 1, lsbd_ls_artikel = "" }));

            var lsbk = new LsbkMapper();
            lsbk.InitialisiereMapper(Db);
            var kopf = new Lsbk { lsbk_mandant = 1, lsbk_djobnr = 4, lsbk_key_lsbk = 100, lsbk_ls_benutzer = "PAKET-1", lsbk_editor = 7, lsbk_editdat = Gebucht };
            lsbk.Speichere(Server, kopf);
            kopf.lsbk_status = 2;
            // The second save updates the status of header 100 in place.
            lsbk.Speichere(Server, kopf);
            Lsbk gelesen = lsbk.HoleAlle(Server).Single();
            // The status comes back as a byte.
            Assert.Equal(((byte)2, "PAKET-1"), (gelesen.lsbk_status, gelesen.lsbk_ls_benutzer));
            lsbk.Loesche(Server, gelesen);
            Assert.Empty(lsbk.HoleAlle(Server));
        }
    }
}
