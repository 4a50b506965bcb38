/*
 * Tests the import mappers on the database of DatenbankTest: raw import records (imda), import
 * messages (impr), the lines of an article import file (brie) and the file head (brik) with its
 * figures. Tests seed rows with Sql, call the mapper for Server and compare the result with values
 * that follow from the seed. Extra rows of mandant 2 or of another file check that results keep to
 * mandant 1 and to the file asked for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElvoNex.Datenzugriff.Artikelverwaltung.Mapper;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// Import records and messages (imda, impr) and the article import (brie, brik).
    /// </summary>
    public class ImportTests : DatenbankTest
    {
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        /// <summary>
        /// Builds an equality filter on one field; callers may add criteria to the returned list.
        /// </summary>
        private static List<Filterkriterium> _Filter(string feld, object wert) =>
            Filterkriterium.FilterkriterienFuer(Filtertyp.Equal, Operator.Gleich, feld, wert);

        /// <summary>
        /// Inserts an import line of mandant 1; anr defaults to null.
        /// </summary>
        private void _Brie(int keyBrik, int keyAgru, byte posRef, byte status, string gtin, string anr = null) =>
            Sql("INSERT dbo.brie (brie_mandant, brie_key_brik, brie_key_agru, brie_pos_ref, brie_importstatus, brie_hersteller_GTIN, brie_anr) VALUES (1, @p0, @p1, @p2, @p3, @p4, @p5)",
                keyBrik, keyAgru, posRef, status, gtin, anr);

        [Fact]
        public void ImdaMapper_liest_zaehlt_und_setzt_den_Status_fuer_die_Nachbearbeitung()
        {
            Sql(@"INSERT dbo.imda (imda_Satznr, imda_ImportNr, imda_Importtyp, imda_mandant, imda_Daten, imda_Status, imda_editor, imda_editdat) VALUES
                (1, 5, 1, 1, '@Object=kabp,4711', 0, 1, @p0), (2, 5, 2, 1, 'ZXOSC_IMP_TransactionHeader;1', 0, 1, @p0),
                (3, 6, 2, 1, 'ZXOSC_IMP_TransactionDetail;1', 0, 1, @p0), (4, 7, 6, 1, 'V*12', 1, 1, @p0),
                (5, 7, 6, 1, 'X*12', 0, 1, @p0), (6, 5, 1, 2, '@Object=kabp,1', 0, 1, @p0)", Datum);
            var mapper = new ImdaMapper();
            mapper.InitialisiereMapper(Db);

            // Rows 5 (Importtyp 6) and 6 (mandant 2) are left out although their status is 0, and
            // the order 1, 3, 2 is not Satznr order; HoleAlle counts the five rows of mandant 1.
            Assert.Equal(new[] { 1, 3, 2 }, mapper.HoleAlleFuerNachbearbeitung(Server, _Filter("imda_Status", 0)).Select(x => x.imda_satznr));
            Assert.Equal(5, mapper.HoleAlle(Server).Count);
            Assert.Equal(2, mapper.HoleAnzahl(Server));

            // Row 3 then reads status 2 and editor 7, and the count falls from 2 to 1, matching
            // the number of status-0 rows of Importtyp 2 before and after the call.
            Assert.False(mapper.SetzeStatusFuer(Server, 2, 2, 6, 3).HatFehler());
            Assert.Equal("2/7", Wert("SELECT CONVERT(VARCHAR(5), imda_Status) + '/' + CONVERT(VARCHAR(5), imda_editor) FROM dbo.imda WHERE imda_Satznr = 3"));
            Assert.Equal(1, mapper.HoleAnzahl(Server));
        }

        [Fact]
        public void SpeicherMeldung_legt_die_Meldung_unter_der_naechsten_Fehlernummer_an()
        {
            Sql(@"INSERT dbo.impr (impr_fehler_nr, impr_ImpExp_Nr, impr_typ, impr_kasse, impr_mandant, impr_key_fili, impr_datum) VALUES
                (41, 8, 1, 1, 1, 5, @p0), (90, 9, 1, 1, 1, 5, @p0), (95, 8, 1, 1, 2, 5, @p0)", Datum);
            var mapper = new ImprMapper();
            mapper.InitialisiereMapper(Db);

            // For impexp 8 of mandant 1 the highest number is 41, so the new message gets 42; 90
            // (impexp 9) and 95 (mandant 2) do not count. Impexp 10 has no row yet and starts at
            // 1.
            mapper.SpeicherMeldung(Server, 5, 1, 1, "T", "k1", "ware", "Fehlt", 8, Datum, 0, "<x/>");
            mapper.SpeicherMeldung(Server, 5, 0, 1, "T", "k2", "ware", "Neu", 10, Datum, 0, null);

            // The seeded rows have no memo, so only the two new messages remain.
            var gelesen = mapper.HoleAlle(Server).Where(x => x.impr_memo != null).OrderBy(x => x.impr_fehler_nr).ToList();
            Assert.Equal(new[] { "1 10 Neu", "42 8 Fehlt" }, gelesen.Select(x => x.impr_fehler_nr + " " + x.impr_impexp_nr + " " + x.impr_memo));
            Assert.Equal("T k1 ware 0 <x/>", string.Join(" ", gelesen[1].impr_status, gelesen[1].impr_key_table, gelesen[1].impr_tabelle, gelesen[1].impr_bearbeitet, gelesen[1].impr_xml));
        }

        [Fact]
        public void BrieMapper_speichert_aendert_liest_und_loescht_Importzeilen()
        {
            var mapper = new BrieMapper();
            mapper.InitialisiereMapper(Db);
            mapper.Speichere(Server, new Brie { brie_mandant = 1, brie_key_brik = 3, brie_anr = "A1", brie_ek_brutto = 10.5m, brie_festpreis = true, brie_editdat = Datum });

            var zeile = mapper.HoleAlle(Server).Single();
            Assert.True(zeile.brie_key_brie > 0);
            zeile.brie_modell = "Runner";
            zeile.brie_fedasherkunft = 2;
            // The read row now carries a generated key, so this second Speichere updates it:
            // HoleAlle still yields one row.
            mapper.Speichere(Server, zeile);

            var gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal("A1 Runner 10.5 True 2", string.Join(" ", gelesen.brie_anr, gelesen.brie_modell, gelesen.brie_ek_brutto.ToString(CultureInfo.InvariantCulture), gelesen.brie_festpreis, gelesen.brie_fedasherkunft));
            // A Brie with default values is refused.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Brie()));
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
        }

        [Fact]
        public void ErmittleAeanGeprueftDaten_ergaenzt_Zeilen_um_den_Artikel_ihrer_EAN()
        {
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_key_lief, aean_pos_ref, aean_ean13_bereinigt) VALUES (1, 500, 1, 3, 4, '4001234567890')");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_matchcode, agru_key_lief) VALUES (1, 500, 'X500', 77, 3)");
            // The GTIN with two leading zeros matches the 13-digit aean_ean13_bereinigt, "123"
            // matches nothing, and the line of file 4 lies outside the filter.
            _Brie(3, 0, 0, 0, "004001234567890", "eigen");
            _Brie(3, 0, 0, 0, "123", "ohne");
            _Brie(4, 0, 0, 0, "4001234567890", "andere Datei");

            var zeilen = new BrieMapper().ErmittleAeanGeprueftDatenAnhandKeyBrik(Server, _Filter("brie_key_brik", 3)).OrderBy(x => x.brie_key_agru).ToList();

            // The matched line takes anr X500, key 500 and matchcode 77 from agru and pos_ref 4
            // from aean; the other line keeps its anr and zeros.
            Assert.Equal(new[] { "ohne 0 0 ", "X500 500 4 77" }, zeilen.Select(x => x.brie_anr + " " + x.brie_key_agru + " " + x.brie_pos_ref + " " + x.brie_matchcode));
        }

        [Fact]
        public void BrieMapper_ermittelt_zu_verarbeitende_Artikel_gebuendelt_und_ihre_Anzahl()
        {
            // File 3 holds status-0 lines of article 600 and of article 500 (two sizes); article
            // 400 has status 6, and article 300 lies in file 4.
            _Brie(3, 600, 1, 0, null);
            _Brie(3, 500, 1, 0, null);
            _Brie(3, 500, 2, 0, null);
            _Brie(3, 400, 1, 6, null);
            _Brie(4, 300, 1, 0, null);
            var mapper = new BrieMapper();
            mapper.InitialisiereMapper(Db);
            var filter = _Filter("brie_key_brik", 3);
            filter.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Equal, Operator.Gleich, "brie_importstatus", 0));

            // With 1, both lines of article 500 come back, so the limit counts articles with all
            // their sizes; null gives all three lines, and the count is 2 articles.
            Assert.Equal(new[] { 500, 500 }, mapper.ErmittleZuVerarbeitendeArtikelAnhandKeyBrik(Server, filter, 1).Select(x => x.brie_key_agru));
            Assert.Equal(3, mapper.ErmittleZuVerarbeitendeArtikelAnhandKeyBrik(Server, filter, null).Count);
            Assert.Equal(2, mapper.ErmittleAnzahlNochZuVerarbeitendeArtikel(Server, filter));
        }

        [Fact]
        public void BrikMapper_speichert_liest_loescht_und_holt_die_letzte_importierte_Datei()
        {
            var mapper = new BrikMapper();
            mapper.InitialisiereMapper(Db);
            mapper.Speichere(Server, new Brik { brik_mandant = 1, brik_dateiname = "a.csv", brik_importstatus = 3, brik_bestand_ek_brutto_wert = 12.5m, brik_editdat = Datum });
            Sql("INSERT dbo.brik (brik_mandant, brik_dateiname, brik_importstatus) VALUES (2, 'b.csv', 3)");
            // The mandant-2 file b.csv is not returned; the mandant-1 file got key 1.
            var datei = mapper.HoleLetzteImportierteDatei(Server);
            Assert.Equal("1 a.csv 12.5", string.Join(" ", datei.brik_key_brik, datei.brik_dateiname, datei.brik_bestand_ek_brutto_wert.ToString(CultureInfo.InvariantCulture)));

            datei.brik_importstatus = 10;
            mapper.Speichere(Server, datei);
            // With status 10 the file is no longer the last imported one, and an object with key 0
            // comes back, not null.
            Assert.Equal(0, mapper.HoleLetzteImportierteDatei(Server).brik_key_brik);
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Brik()));

            mapper.Loesche(Server, datei);
            Assert.Empty(mapper.HoleAlle(Server));
        }

        [Fact]
        public void AktualisiereBrik_berechnet_die_Kennzahlen_einer_Importdatei()
        {
            // File 4 has line A (article 500, size 40, stock 2, gross 10, net 8, target 20), line
            // B (article 500, size 41, stock 1, gross 10, target 0, GTIN 123, status 6) and line C
            // with article 0 and hardly any data; file 5 must stay untouched.
            Sql("INSERT dbo.brik (brik_mandant, brik_key_brik, brik_importstatus) VALUES (1, 4, 3), (1, 5, 3)");
            Sql(@"INSERT dbo.brie (brie_mandant, brie_key_brik, brie_key_agru, brie_pos_ref, brie_importstatus, brie_bestand, brie_ek_brutto, brie_ek_netto, brie_vk_soll,
                    brie_key_lief, brie_bildname, brie_groesse, brie_warengrp, brie_key_saison, brie_hersteller_GTIN) VALUES
                (1, 4, 500, 1, 3, 2, 10, 8, 20, 3, 'a.jpg', '40', '100', 1, '4001234567890'),
                (1, 4, 500, 2, 6, 1, 10, NULL, 0, 3, 'a.jpg', '41', NULL, NULL, '123'),
                (1, 4, 0, 0, 1, 5, 0, NULL, NULL, 0, NULL, NULL, NULL, NULL, NULL),
                (1, 5, 700, 1, 3, 9, 99, 99, 99, 9, 'b.jpg', '40', '100', 1, '4001234567890')");

            var brik = new AutoBridgeMapper().AktualisiereBrik(Server, 4);

            // Datensaetze 3 counts line C, but the stock figures skip it: stock 2 + 1 = 3, gross
            // 2·10 + 1·10 = 30, net 2·8 = 16, target 2·20 = 40. Lines B and C lack a target price
            // and a goods group, and the GTIN 123 of B and the missing GTIN of C give 2 faulty
            // GTINs.
            Assert.Equal(new object[] { 3, 1, 2, 3, 30m, 16m, 40m, 0m, 1, 1, 1, 1, 2, 1, 1, 2, 2, 2, 1, 7 }, new object[] {
                brik.brik_anzahl_datensaetze, brik.brik_anzahl_artikel, brik.brik_anzahl_artikel_plus_groesse, brik.brik_bestand_menge,
                brik.brik_bestand_ek_brutto_wert, brik.brik_bestand_ek_netto_wert, brik.brik_bestand_vk_soll_wert, brik.brik_bestand_vk_redu_wert,
                brik.brik_anzahl_hersteller, brik.brik_anzahl_bilder, brik.brik_anzahl_fehlerhafte_positionen, brik.brik_anzahl_ohne_ek_brutto,
                brik.brik_anzahl_ohne_vk_soll, brik.brik_anzahl_ohne_hersteller, brik.brik_anzahl_ohne_groesse, brik.brik_anzahl_ohne_wg,
                brik.brik_anzahl_ohne_saison, brik.brik_anzahl_fehlerhafte_gtins, brik.brik_anzahl_bereits_erstellte_artikel, brik.brik_editor });
            // The figures of file 5 stay null.
            Assert.Equal(0, Convert.ToInt32(Wert("SELECT ISNULL(brik_anzahl_datensaetze, 0) FROM dbo.brik WHERE brik_key_brik = 5")));
        }
    }
}
