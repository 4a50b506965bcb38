/*
 * Integration tests run RvwpMapper, RvwbMapper and the two RvwKassenbonPositionMapper variants
 * against a test database. Each test seeds rows through Sql, makes mapper calls with the Server
 * parameter, and checks the stored columns either through the mapper or through raw reads via Wert
 * and _Feld. That shows which columns each call writes and which it leaves unchanged. Most rvwp
 * tests share the three-row fixture from _Positionen. The receipt-line test builds its own rows
 * across kabk, kabp, arek, agru, lief, kund and both address tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class RvwTests : DatenbankTest
    {
        /// <summary>
        /// Fixed timestamp with a non-zero time of day, so the round-trip assertions also check
        /// that the time part survives storage.
        /// </summary>
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        /// <summary>
        /// Every test builds a fresh mapper bound to the shared Db before calling it.
        /// </summary>
        private RvwpMapper _RvwpMapper()
        {
            var mapper = new RvwpMapper();
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        /// <summary>
        /// Positions 1 and 2 of article 100/1, 3 of article 200/1; 3 is neither return nor complaint.
        /// </summary>
        private void _Positionen()
        {
            // Row 1 is a return at supplier status 5 with wish key 7, a settled date and a credit
            // value of 12. Row 2 is a complaint at status 1, created two months before Datum. Row
            // 3 is at status 1 with no wish key. @p0 is Datum and @p1 is Datum minus two months.
            Sql(@"INSERT dbo.rvwp (rvwp_mandant, rvwp_key_rvwp, rvwp_key_agru, rvwp_key_aaus, rvwp_menge, rvwp_ek_netto, rvwp_reparatur, rvwp_status_lieferant,
                  rvwp_key_wunsch, rvwp_erledigungsdatum, rvwp_gutschriftswert, rvwp_antwortart, rvwp_anlagedatum, rvwp_retoure, rvwp_reklamation)
                  VALUES (1, 1, 100, 1, 2, 10, 1, 5, 7, @p0, 12, 2, @p0, 1, 0),
                         (1, 2, 100, 1, 3, 20, 0, 1, 7, NULL, 0, NULL, @p1, 0, 1),
                         (1, 3, 200, 1, 4, 30, 0, 1, NULL, NULL, 0, NULL, @p0, 0, 0)", Datum, Datum.AddMonths(-2));
        }

        /// <summary>
        /// Reads one column of one rvwp row by key; the column name is spliced into the SQL text,
        /// so only fixed column names from these tests are passed.
        /// </summary>
        private object _Feld(string feld, int key) => Wert("SELECT " + feld + " FROM dbo.rvwp WHERE rvwp_key_rvwp = @p0", key);

        [Fact]
        public void RvwpMapper_speichert_aendert_liest_und_loescht()
        {
            // The second Speichere on the same object must update the existing row, because
            // HoleAlle afterwards still returns a single row, with quantity 3.
            var mapper = _RvwpMapper();
            var rvwp = new Rvwp { rvwp_mandant = 1, rvwp_key_rvwp = 9, rvwp_key_agru = 100, rvwp_menge = 2, rvwp_ek_netto = 12.5m, rvwp_kaufdatum = Datum, rvwp_key_kund = 50, rvwp_bemerkungkundenanschreiben = "Hinweis" };
            mapper.Speichere(Server, rvwp);
            rvwp.rvwp_menge = 3;
            mapper.Speichere(Server, rvwp);

            var gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal(3, gelesen.rvwp_menge);
            Assert.Equal(12.5m, gelesen.rvwp_ek_netto);
            Assert.Equal(Datum, gelesen.rvwp_kaufdatum);
            Assert.Equal("Hinweis", gelesen.rvwp_bemerkungkundenanschreiben);
            Assert.Null(gelesen.rvwp_key_guts);
            Assert.Equal(ElementStatus.Vorhanden, gelesen.Status);

            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
            // A row without a mandant is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Rvwp { rvwp_key_rvwp = 10 }));
        }

        [Fact]
        public void RvwpMapper_AktualisiereRetoureNachDemDrucken_und_SetzeStatusLieferant_heben_den_Status_nur_an()
        {
            _Positionen();
            var mapper = _RvwpMapper();
            // Row 1 already stands at status 5, so asking for 4 leaves 5 while the return number
            // and position number are still written. Row 2 moves up from 1 to 4.
            mapper.AktualisiereRetoureNachDemDrucken(Server, 1, "R-77", 3, 4);
            mapper.AktualisiereRetoureNachDemDrucken(Server, 2, "R-77", 4, 4);
            Assert.Equal(new object[] { "R-77", 3, (byte)5 }, new[] { _Feld("rvwp_retourennummer", 1), _Feld("rvwp_retouren_posnr", 1), _Feld("rvwp_status_lieferant", 1) });
            Assert.Equal((byte)4, _Feld("rvwp_status_lieferant", 2));

            // Status 2 is below row 2's current 4 and is ignored; row 3 rises from 1 to 6. The
            // update also writes rvwp_editor, which the fixture left empty and which the assertion
            // below expects to be 7.
            mapper.SetzeStatusLieferant(Server, 2, 2);
            mapper.SetzeStatusLieferant(Server, 3, 6);
            Assert.Equal((byte)4, _Feld("rvwp_status_lieferant", 2));
            Assert.Equal((byte)6, _Feld("rvwp_status_lieferant", 3));
            Assert.Equal((short)7, _Feld("rvwp_editor", 3));
        }

        [Fact]
        public void RvwpMapper_SetzeStatusLieferantZurueck_setzt_die_bereinigten_Schluessel_zurueck()
        {
            _Positionen();
            var mapper = _RvwpMapper();
            // The key list is quoted, padded and contains the non-number x. Keys 1 and 3 must
            // still be reset and x dropped. A null wish key leaves each row's existing
            // rvwp_key_wunsch unchanged.
            mapper.SetzeStatusLieferantZurueck(Server, "'1', x ,3", null);
            mapper.SetzeStatusLieferantZurueck(Server, "2", 8);

            // All three rows end at status 3 with no settled date and credit value 0; row 1 had 5,
            // a date and 12 before the reset.
            Assert.Equal(3, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_status_lieferant = 3 AND rvwp_erledigungsdatum IS NULL AND rvwp_gutschriftswert = 0"));
            Assert.Equal(7, _Feld("rvwp_key_wunsch", 1));
            Assert.Equal(8, _Feld("rvwp_key_wunsch", 2));
        }

        [Fact]
        public void RvwpMapper_HoleWerteFuer_liest_die_Werte_der_Schluesselliste()
        {
            _Positionen();
            // The result order is not relied on, so rows are sorted by key before comparing; key
            // 2, absent from the list, must not appear.
            var werte = _RvwpMapper().HoleWerteFuer(Server, "3, 1").OrderBy(r => r.rvwp_key_rvwp).ToList();
            Assert.Equal(new[] { 1, 3 }, werte.Select(r => r.rvwp_key_rvwp));
            Assert.Equal(10m, werte[0].rvwp_ek_netto);
            Assert.Equal(4, werte[1].rvwp_menge);
        }

        [Fact]
        public void RvwpMapper_SpeichereGutschrift_und_UpdateListeRvwp_schreiben_nur_ihre_Spalten_und_melden_Fehler()
        {
            _Positionen();
            var mapper = _RvwpMapper();
            var positionen = mapper.HoleAlle(Server).Where(r => r.rvwp_key_rvwp < 3).ToList();
            // Every row gets four changed columns, so each write below can be checked for which of
            // them it stores.
            positionen.ForEach(r => { r.rvwp_gutschriftswert = 33; r.rvwp_menge = 99; r.rvwp_bemerkung = "geprüft"; r.rvwp_key_wo = 2; });

            mapper.SpeichereGutschrift(Server, positionen);
            // SpeichereGutschrift must store only the credit value: the quantity and the remark
            // stay as they were.
            Assert.Equal(2, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_gutschriftswert = 33 AND rvwp_menge <> 99 AND rvwp_bemerkung IS NULL"));

            Assert.False(mapper.UpdateListeRvwp(Server, positionen).HatFehler());
            // UpdateListeRvwp stores the remark and rvwp_key_wo but still not the quantity; only
            // the full Speichere below writes 99.
            Assert.Equal(2, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_bemerkung = 'geprüft' AND rvwp_key_wo = 2 AND rvwp_menge <> 99"));
            mapper.Speichere(Server, positionen[0]);
            Assert.Equal(99, _Feld("rvwp_menge", 1));

            // With the table gone, both calls must report failures through their error lists
            // instead of throwing, since neither is wrapped in Assert.Throws.
            Sql("DROP TABLE dbo.rvwp");
            mapper.SpeichereGutschrift(Server, positionen);
            Assert.True(mapper.AktuelleFehlermeldungen.HatFehler());
            Assert.True(mapper.UpdateListeRvwp(Server, positionen).HatFehler());
        }

        [Fact]
        public void RvwpMapper_UpdateGutschein_setzt_den_Gutschein_und_behaelt_die_Antwortart_ohne_Wert()
        {
            _Positionen();
            var mapper = _RvwpMapper();
            // A null answer type keeps row 1's stored 2 while voucher key and value are set; the
            // second call sets answer type 1 on row 2 with no voucher.
            Assert.False(mapper.UpdateGutschein(Server, 1, 8, 15.5m, null).HatFehler());
            mapper.UpdateGutschein(Server, 2, null, null, 1);

            Assert.Equal(new object[] { 8, 15.5m, (byte)2 }, new[] { _Feld("rvwp_key_guts", 1), _Feld("rvwp_gutscheinwert", 1), _Feld("rvwp_antwortart", 1) });
            Assert.Equal((byte)1, _Feld("rvwp_antwortart", 2));
        }

        [Fact]
        public void RvwpMapper_HoleKennzahlenWerte_summiert_die_Retourenmenge()
        {
            _Positionen();
            var mapper = _RvwpMapper();
            // Article 100/1 has row 1 (quantity 2, a return) and row 2 (quantity 3, a complaint),
            // so 2 + 3 = 5. Variant 2 has no rows and gives 0.
            Assert.Equal(5, mapper.HoleKennzahlenWerte(Server, 100, 1).Retourenmenge);
            Assert.Equal(0, mapper.HoleKennzahlenWerte(Server, 100, 2).Retourenmenge);
        }

        [Fact]
        public void RvwpMapper_HoleRetourenmenge_summiert_je_Artikel_der_Temptabelle_im_Zeitraum()
        {
            _Positionen();
            // The mapper gets the temp table only by name. A # table is visible only in the
            // session that created it, so the mapper must run on the same connection as Sql.
            Sql("CREATE TABLE #artikel (data_key_agru int)");
            Sql("INSERT #artikel (data_key_agru) VALUES (100), (200)");

            // The date filter keeps rows created from one day before Datum. That excludes row 2,
            // dated two months earlier. Row 3 of article 200 is neither return nor complaint, so
            // only row 1 forms a group.
            var mengen = _RvwpMapper().HoleRetourenmenge(Server, "#artikel", new List<Filterkriterium>
            {
                new Filterkriterium { Tabellenfeld = "rvwp_anlagedatum", Operator = Operator.GroesserGleich, Wert = Datum.AddDays(-1) }
            });

            var menge = Assert.Single(mengen);
            Assert.Equal(100, menge.rvwp_key_agru);
            Assert.True(menge.rvwp_retoure);
            Assert.Equal(2, menge.rvwp_menge);
            // 20 and 2 equal row 1's purchase net 10 and repair flag 1, each multiplied by its
            // quantity 2.
            Assert.Equal(20m, menge.rvwp_ek_netto);
            Assert.Equal(2m, menge.rvwp_reparatur);
        }

        [Fact]
        public void RvwbMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new RvwbMapper();
            mapper.InitialisiereMapper(Db);
            // Key 4 is saved, then saved again with a changed number, which must update that row
            // rather than add a second.
            var beleg = new Rvwb { rvwb_mandant = 1, rvwb_key_rvwb = 4, rvwb_retourennummer = "R-1", rvwb_druckdatum = Datum, rvwb_key_lief = 20, rvwb_filialweise = true, rvwb_editor = 7 };
            mapper.Speichere(Server, beleg);
            beleg.rvwb_retourennummer = "R-2";
            mapper.Speichere(Server, beleg);

            var gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal("R-2", gelesen.rvwb_retourennummer);
            Assert.Equal(Datum, gelesen.rvwb_druckdatum);
            Assert.True(gelesen.rvwb_filialweise);
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Rvwb { rvwb_key_rvwb = 5 }));
        }

        [Fact]
        public void RvwKassenbonPositionMapper_liest_Bonzeilen_mit_Einkaufspreis_Rabatt_und_Adresse_auch_verschluesselt()
        {
            // One receipt header dated Datum with customer 50, and one line for article 100/1 with
            // position reference 2.
            Sql("INSERT dbo.kabk (kabk_mandant, kabk_key_fili, kabk_kasse, kabk_key_kast, kabk_bonnr, kabk_datum, kabk_key_kund) VALUES (1, 5, 1, 1, 77, @p0, 50)", Datum);
            Sql("INSERT dbo.kabp (kabp_mandant, kabp_key_fili, kabp_kasse, kabp_key_kast, kabp_bonnr, kabp_bonpos, kabp_key_agru, kabp_key_aaus, kabp_pos_ref, kabp_menge) VALUES (1, 5, 1, 1, 77, 1, 100, 1, 2, 1)");
            // Price rows for references 1 and 3 are valid from the start of 2025, 2026 and 2027.
            // Only the reference-3 row from the start of 2026 has brutto 100, the value expected
            // below. The 2027 row starts after the receipt date.
            Sql(@"INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab, arek_brutto, arek_netto, arek_kosten)
                  VALUES (1, 100, 1, 1, @p0, 90, 90, 0), (1, 100, 1, 3, @p1, 100, 62, 2), (1, 100, 1, 1, @p1, 95, 95, 0), (1, 100, 1, 3, @p2, 130, 130, 0)",
                new DateTime(2025, 1, 1), new DateTime(2026, 1, 1), new DateTime(2027, 1, 1));
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_key_lief) VALUES (1, 100, 'A-100', 20)");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 20, 200, 'Lieferant')");
            Sql("INSERT dbo.kund (kund_mandant, kund_key_kund, kund_kund, kund_kurz) VALUES (1, 50, 4711, 'Muster')");
            // The same address goes into both address tables, and only the company name tells them
            // apart. Street, postcode and town stay empty while the post-box fields are filled.
            foreach (string tabelle in new[] { "adre", "adrek" })
                Sql("INSERT dbo." + tabelle + @" (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_firma, adre_Hausnummer, adre_strasse, adre_plz, adre_ort, adre_pofa, adre_plzpofa, adre_pofa_ort, adre_Mobiltel)
                      VALUES (1, 50, 2, 1, @p0, '5a', '', '', '', '123', '99999', 'Postort', '0170')", tabelle + " GmbH");

            var mapper = new RvwKassenbonPositionMapper();
            mapper.InitialisiereMapper(Db);
            var zeile = mapper.HoleAlle(Server).Single();
            Assert.Equal(100m, zeile.EkBrutto);
            // 40 matches brutto 100 minus netto 62 plus costs 2 on the chosen price row.
            Assert.Equal(40m, zeile.LieferantenRabatt);
            Assert.Equal(200, zeile.LieferantenNr);
            Assert.Equal("Muster", zeile.Kunde);
            Assert.Equal(new[] { "adre GmbH", "5a", "123", "99999", "Postort", "0170" }, new[] { zeile.Firma, zeile.Hausnummer, zeile.Postfach, zeile.PlzPostfach, zeile.PostfachOrt, zeile.MobilTel });
            Assert.True(zeile.IstPostfachAdresse);

            var verschluesselt = new RvwKassenbonPositionEncMapper();
            verschluesselt.InitialisiereMapper(Db);
            // The second mapper reads the adrek copy, as its company name shows; the post-box town
            // is compared after trimming.
            var entschluesselt = verschluesselt.HoleAlleFuerFilterListenVerarbeitung(Server, new List<Filterkriterium>()).Single();
            Assert.Equal("adrek GmbH", entschluesselt.Firma);
            Assert.Equal("Postort", entschluesselt.PostfachOrt.Trim());
        }
    }
}
