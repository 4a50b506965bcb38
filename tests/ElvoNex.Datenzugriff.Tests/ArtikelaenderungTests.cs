/*
 * Exercises the writers that change articles, purchase prices and distribution keys. A shared
 * helper seeds article 500 with two variants, stock, dispo and sales bookings and order lines. It
 * then applies a group change, a colour change and a price change to variant 1 through
 * AenderungsAusfuehrer, either retroactively or not. The two tests compare which bookings change
 * directly and which change only through the stored procedures. The price test writes order,
 * goods-receipt and bebw rows, then drops bebw so that a later call fails. The VlogMapper and
 * WpagMapper tests cover saving, logging of old and new distribution keys, and the error reported
 * when only already distributed rows are passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// Article changes, price changes and distribution keys.
    /// </summary>
    public class ArtikelaenderungTests : DatenbankTest
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so this executor is shared only within
        /// one test, as in the second Aendere call of the first test.
        /// </summary>
        private readonly AenderungsAusfuehrer _Ausfuehrer = new AenderungsAusfuehrer();

        /// <summary>
        /// Reads one column of the bkor row with the given bkor_bestandsart; each type used in
        /// these tests occurs in only one row.
        /// </summary>
        private object _Bkor(string spalte, string bestandsart) => Wert("SELECT " + spalte + " FROM dbo.bkor WHERE bkor_bestandsart = @p0", bestandsart);

        private FehlerObjekt _AendereWarengruppeFarbeUndVk(bool rueckwirkend)
        {
            // The four agru_f* values 1, 2, 3 and 4 end up joined as bkor_fedas "1234" in the
            // change record.
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_warengrp, agru_fkat, agru_ferl, agru_fhpt, agru_funt) VALUES (1, 500, '4711', 'Pumps', 'NEU', '1', '2', '3', '4')");
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_farbe, aaus_lianr) VALUES (1, 500, 1, 'rot', 'L1'), (1, 500, 2, 'blau', 'L2')");
            // Variant 2 has a stock row (B, 4) and a dispo row (D, 3), and variant 1 has a sale
            // (V, -1); all start with group ALT and colour alt, so every overwrite is visible.
            Sql(@"INSERT dbo.bkor (bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_key_fili, bkor_pos_ref, bkor_bestandsart, bkor_buchart, bkor_menge, bkor_warengrp, bkor_farbe)
                  VALUES (1, 500, 2, 10, 1, 'B', 1, 4, 'ALT', 'alt'), (1, 500, 2, 10, 1, 'D', 2, 3, 'ALT', 'alt'), (1, 500, 1, 10, 1, 'V', 9, -1, 'ALT', 'alt')");
            // Order lines exist for both variants at 59.95; only the line of variant 1 is meant to
            // take the new price.
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_vk_soll_brutto) VALUES (1, 100, 1, 500, 1, 10, 1, 59.95), (1, 100, 2, 500, 2, 10, 1, 59.95)");
            _Ausfuehrer.Initialisiere(Db);
            // The group change is marked IstAgruFeld and reaches rows of both variants, while the
            // colour change stays with variant 1; Inhalt becomes the memo text.
            var aenderungen = new List<Aenderung>
            {
                new Aenderung { Bkor = new USatz { Feldname = "bkor_warengrp", NeuerWert = "NEU", IstAgruFeld = true, Inhalt = "Warengruppe ALT/NEU" } },
                new Aenderung { Bkor = new USatz { Feldname = "bkor_farbe", NeuerWert = "gruen", Inhalt = "Farbe alt/gruen" } },
                new Aenderung { Bpag = new USatz { Feldname = "bpag_vk_soll_brutto", NeuerWert = 69.95m } }
            };
            // Changes article 500, variant 1; rueckwirkend decides whether existing bookings are
            // rewritten directly.
            return _Ausfuehrer.Aendere(Server, 500, 1, aenderungen, new AenderungsInfo { Rueckwirkend = rueckwirkend });
        }

        [Fact]
        public void AenderungsAusfuehrer_schreibt_USatz_und_bpag_und_bucht_Bestand_und_Dispo_ueber_die_Prozeduren()
        {
            Assert.False(_AendereWarengruppeFarbeUndVk(false).HatFehler());

            // Each Inhalt lands in the memo followed by a suffix and CRLF; the suffix is 2 here
            // and 1 in the retroactive run.
            Assert.Equal("Warengruppe ALT/NEU2.\r\nFarbe alt/gruen2.\r\n", _Bkor("bkor_memo", "U"));
            Assert.Equal("1234", _Bkor("bkor_fedas", "U"));
            // Only the order line of variant 1 gets 69.95, while variant 2 keeps 59.95.
            Assert.Equal(69.95m, Wert("SELECT bpag_vk_soll_brutto FROM dbo.bpag WHERE bpag_key_aaus = 1"));
            Assert.Equal(59.95m, Wert("SELECT bpag_vk_soll_brutto FROM dbo.bpag WHERE bpag_key_aaus = 2"));
            // The procedures carry agru and aaus onto stock and dispo of all executions; sales keep their data.
            Assert.Equal("NEU", _Bkor("bkor_warengrp", "B"));
            // The dispo row belongs to variant 2, whose own aaus colour is blau, so the procedure
            // writes blau and not the new gruen of variant 1.
            Assert.Equal("blau", _Bkor("bkor_farbe", "D"));
            Assert.Equal("ALT", _Bkor("bkor_warengrp", "V"));

            // Invalid input after a valid call builds nothing, as on a new instance: the change record lacks its memo.
            Sql("UPDATE dbo.bpag SET bpag_vk_soll_brutto = 10");
            // Article key 0 with an empty change list throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => _Ausfuehrer.Aendere(Server, 0, 1, new List<Aenderung>(), new AenderungsInfo()));
            // The price reset to 10 survives, so the change list of the earlier call is not
            // applied again.
            Assert.Equal(10m, Wert("SELECT bpag_vk_soll_brutto FROM dbo.bpag WHERE bpag_key_aaus = 1"));
        }

        [Fact]
        public void AenderungsAusfuehrer_aendert_rueckwirkend_die_Buchungen_direkt()
        {
            Assert.False(_AendereWarengruppeFarbeUndVk(true).HatFehler());

            Assert.Equal("Warengruppe ALT/NEU1.\r\nFarbe alt/gruen1.\r\n", _Bkor("bkor_memo", "U"));
            // In retroactive mode, the sale row of variant 1 itself gets both the new group and
            // the new colour.
            Assert.Equal("NEU", _Bkor("bkor_warengrp", "V"));
            Assert.Equal("gruen", _Bkor("bkor_farbe", "V"));
            // The stock row of variant 2 takes the article-level group but keeps its colour alt,
            // because the colour change covers variant 1 only.
            Assert.Equal("NEU", _Bkor("bkor_warengrp", "B"));
            Assert.Equal("alt", _Bkor("bkor_farbe", "B"));
        }

        [Fact]
        public void AusfuehrerPreisAenderung_schreibt_Preise_in_Bestellung_und_Wareneingang_und_stoppt_beim_ersten_Fehler()
        {
            // Order position 100/1 starts in EUR at rate 1; the call must replace both with the
            // USD and 1.08 of the position.
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_waer, bpar_kurs) VALUES (1, 100, 1, 500, 1, 'EUR', 1)");
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_ek) VALUES (1, 100, 1, 500, 1, 10, 1, 5), (1, 100, 1, 500, 1, 10, 2, 5)");
            // Receipt 900 holds wpag 1 and 2, which match the sizes of the position; wpag 3 under
            // receipt 901 lies outside the first position.
            Sql("INSERT dbo.wpag (wpag_mandant, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag, wpag_key_fili, wpag_pos_ref, wpag_ek_netto) VALUES (1, 900, 1, 1, 10, 1, 5), (1, 900, 1, 2, 10, 2, 5), (1, 901, 1, 3, 10, 1, 5)");
            // The bebw row for receipt 900, wpag 2 is the one that receives the VK of the size.
            Sql("INSERT dbo.bebw (bebw_mandant, bebw_key_wkop, bebw_key_wpag, bebw_key_agru, bebw_key_aaus, bebw_key_fili, bebw_pos_ref, bebw_EK_Preis_Netto) VALUES (1, 900, 2, 500, 1, 10, 2, 5)");
            var ausfuehrer = new AusfuehrerPreisAenderung();
            ausfuehrer.Initialisiere(Db);
            // EkNetto is 20 plus the pos_ref, so size 1 gets 21 and size 2 gets 22, which lets the
            // assertions tell the sizes apart.
            Func<byte, int, AnbPositionGroesse> groesse = (posRef, keyWpag) => new AnbPositionGroesse { PosRef = posRef, KeyWpag = keyWpag, EkNetto = 20 + posRef, EkBrutto = 25, EkLief = 18, EkKosten = 1, VkSoll = 59.95m, KeyPrak = 3 };
            var position = new AnbPosition { BestellNr = 100, LfdNr = 1, KeyAgru = 500, KeyAaus = 1, KeyFili = 10, KeyWkop = 900, Waehrung = "USD", Kurs = 1.08m };
            position.Groessen.Add(groesse(1, 1));
            position.Groessen.Add(groesse(2, 2));

            // An empty AnbPosition in the list causes no error.
            Assert.False(ausfuehrer.AktualisierePreiseFuer(Server, new[] { position, new AnbPosition() }).HatFehler());

            Assert.Equal(22m, Wert("SELECT bpag_ek FROM dbo.bpag WHERE bpag_pos_ref = 2"));
            // A MIN of 3 over both size rows shows that KeyPrak reached each row.
            Assert.Equal(3, Convert.ToInt32(Wert("SELECT MIN(bpag_key_prak) FROM dbo.bpag")));
            Assert.Equal("USD", Wert("SELECT bpar_waer FROM dbo.bpar"));
            Assert.Equal(1.08m, Wert("SELECT bpar_kurs FROM dbo.bpar"));
            Assert.Equal(22m, Wert("SELECT wpag_ek_netto FROM dbo.wpag WHERE wpag_key_wpag = 2"));
            // wpag 3 belongs to receipt 901, so it keeps 5.
            Assert.Equal(5m, Wert("SELECT wpag_ek_netto FROM dbo.wpag WHERE wpag_key_wpag = 3"));
            Assert.Equal(59.95m, Wert("SELECT bebw_vk_soll_brutto FROM dbo.bebw"));

            // With bebw dropped, the bebw write in the next call cannot succeed.
            Sql("DROP TABLE dbo.bebw");
            var zweite = new AnbPosition { KeyWkop = 901, KeyAgru = 500, KeyAaus = 1, KeyFili = 10 };
            zweite.Groessen.Add(groesse(1, 3));
            // The call reports an error, and wpag 3 of the second position keeps 5, so the second
            // position is not written.
            Assert.True(ausfuehrer.AktualisierePreiseFuer(Server, new[] { position, zweite }).HatFehler());
            Assert.Equal(5m, Wert("SELECT wpag_ek_netto FROM dbo.wpag WHERE wpag_key_wpag = 3"));
        }

        [Fact]
        public void VlogMapper_speichert_liest_loescht_und_protokolliert_Verteilungen()
        {
            // Order 100/1 has two sizes with distribution key 4; order 101, with key 5, lies
            // outside the dispo parameter.
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_key_vert) VALUES (1, 100, 1, 500, 1, 10, 1, 4), (1, 100, 1, 500, 1, 10, 2, 4), (1, 101, 1, 500, 1, 10, 1, 5)");
            // wpag 1 is not yet distributed, while wpag 2 is (wpag_verteilt 1).
            Sql("INSERT dbo.wpag (wpag_mandant, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag, wpag_key_fili, wpag_pos_ref, wpag_key_vert, wpag_verteilt) VALUES (1, 900, 1, 1, 10, 1, 6, 0), (1, 900, 1, 2, 10, 2, 6, 1)");
            var mapper = new VlogMapper();
            mapper.InitialisiereMapper(Db);
            var vlog = new Vlog { vlog_id = 50, vlog_mandant = 1, vlog_pos_ref = 3, vlog_key_fili = 10, vlog_key_wpag = 8, vlog_editor = 7, vlog_editdat = new DateTime(2026, 3, 1) };
            mapper.Speichere(Server, vlog);
            Assert.Equal(8, mapper.HoleAlle(Server).Single().vlog_key_wpag);
            // The saved row is removed again, so it does not count among the three rows read at
            // the end.
            mapper.Loesche(Server, vlog);

            var dispo = new List<BpagParameter> { new BpagParameter { BestNr = 100, LfdNr = 1, KeyFili = 10, KeyAgru = 500, KeyAaus = 1 } };
            // Logs new key 9 for the order lines that match the order, line, branch and article of
            // the parameter.
            Assert.False(mapper.ProtokolliereFuerDispo(Server, dispo, 9).HatFehler());
            Assert.False(mapper.ProtokolliereFuerWareneingang(Server, new List<int> { 1, 2 }, 9).HatFehler());
            // Passing only the distributed wpag 2 reports an error; with wpag 1 alongside, the
            // earlier call succeeded and logged wpag 1 only.
            Assert.True(mapper.ProtokolliereFuerWareneingang(Server, new List<int> { 2 }, 9).HatFehler());

            var zeilen = mapper.HoleAlle(Server);
            // The three rows are the two sizes of order 100 plus wpag 1.
            Assert.Equal(3, zeilen.Count);
            Assert.All(zeilen.Where(z => z.vlog_bpag_bestnr == 100), z => Assert.Equal((4, 9, (int?)null), (z.vlog_bpag_key_vert_alt.Value, z.vlog_bpag_key_vert_neu.Value, z.vlog_key_wpag)));
            var we = zeilen.Single(z => z.vlog_key_wpag != null);
            // The receipt row records old key 6 from wpag 1 and new key 9.
            Assert.Equal((1, 6, 9, 7), (we.vlog_key_wpag.Value, we.vlog_wpag_key_vert_alt.Value, we.vlog_wpag_key_vert_neu.Value, we.vlog_editor));
        }

        [Fact]
        public void WpagMapper_speichert_verteilt_ordnet_zu_und_liest_zugeordnete_Mengen()
        {
            var mapper = new WpagMapper();
            mapper.InitialisiereMapper(Db);
            // Factory for receipt rows that differ only in wpag_key_wpag.
            Func<int, Wpag> wpag = key => new Wpag { wpag_mandant = 1, wpag_key_wkop = 900, wpag_key_wpar = 1, wpag_key_wpag = key, wpag_key_fili = 10, wpag_pos_ref = 1, wpag_menge = 2, wpag_ek_netto = 20, wpag_editdat = new DateTime(2026, 3, 1) };
            foreach (int key in new[] { 1, 2, 3 }) mapper.Speichere(Server, wpag(key));
            var dritte = wpag(3);
            // Saving again with status Unveraendert still stores wpag_verteilt, as the read-back
            // of row 3 shows.
            dritte.Status = ElementStatus.Unveraendert;
            dritte.wpag_verteilt = true;
            mapper.Speichere(Server, dritte);
            // A row without receipt and line keys throws ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Wpag { wpag_mandant = 1, wpag_pos_ref = 1 }));

            // Row 1 gets key 6, while row 3 is already distributed and keeps null; the call with
            // both still reports no error.
            Assert.False(mapper.AktualisiereVerteilschluessel(Server, new[] { 1, 3 }, 6).HatFehler());
            // A call with only distributed rows reports an error.
            Assert.True(mapper.AktualisiereVerteilschluessel(Server, new[] { 3 }, 6).HatFehler());
            Assert.False(mapper.AktualisiereZuordnungen(Server, 900, 1, new[] { 2, 3 }, 77).HatFehler());
            var gelesen = mapper.HoleAlle(Server).OrderBy(w => w.wpag_key_wpag).ToList();
            Assert.Equal(new int?[] { 6, null, null }, gelesen.Select(w => w.wpag_key_vert));
            Assert.Equal(new int?[] { null, 77, 77 }, gelesen.Select(w => w.wpag_key_akez));
            Assert.True(gelesen[2].wpag_verteilt);
            // The key updates leave the saved EK of 20 untouched.
            Assert.Equal(20m, gelesen[0].wpag_ek_netto);

            Sql("INSERT dbo.wezi (wezi_mandant, wezi_key_wkop, wezi_key_wpar, wezi_key_wpag, wezi_menge) VALUES (1, 900, 1, 2, 5)");
            // The filter wpag_key_wpag > 1 selects rows 2 and 3. The result carries the assigned
            // wezi quantity in wpag_menge: 5 for row 2, and 0 for row 3, which has no wezi row.
            var zugeordnet = mapper.HoleZugeordneteMengeFuerFilter(Server, Filterkriterium.FilterkriterienFuer(Filtertyp.ANZEIGEN, Operator.GroesserAls, "wpag_key_wpag", 1));
            Assert.Equal(new[] { 5, 0 }, zugeordnet.OrderBy(w => w.wpag_key_wpag).Select(w => w.wpag_menge));
        }
    }
}
