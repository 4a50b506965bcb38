/*
 * Tests the mappers that read supplier orders, their positions, customer reservations and the data
 * of the order letter, plus the DlieMapper. Most tests start from _Bestellungen, which seeds
 * orders 77 and 78 with supplier, branches, season, article, size group, prices and a customer
 * reservation, then add rows for the case at hand. Quantities and values in the assertions are
 * sums over the bpag size rows, so a change to that seed shifts many expected numbers at once. The
 * Enc variants are checked by emptying adre or giving adrek a different name. Each mapper is bound
 * to Db with InitialisiereMapper and queried with Server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class BestellungTests : DatenbankTest
    {
        /// <summary>
        /// The order, edit and delivery dates in the seed and in the assertions are all derived
        /// from these two values.
        /// </summary>
        private static readonly DateTime Jan = new DateTime(2026, 1, 10), Mrz = new DateTime(2026, 3, 1);

        /// <summary>
        /// Order 77 of supplier 9: article 500/1, line 1, sizes 38 (2 pieces) and 39 (3 pieces, 1
        /// received) for branch 3, reserved for customer 1005 with receipt B-8. Order 78 is new
        /// (status 0) with one piece for branch 4.
        /// </summary>
        private void _Bestellungen()
        {
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz, lief_mbw) VALUES (1, 9, 100, 'Lieferant', 50)");
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 3, 3, 'Nord'), (1, 4, 4, 'Sued')");
            Sql("INSERT dbo.sais (sais_mandant, sais_key_saison, sais_saison, sais_jzkz, sais_bez) VALUES (1, 30, 3, 0, 'Sommer')");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_gg, agru_key_lief, agru_key_saison) VALUES (1, 500, '4711', 'Pumps', '1', 9, 30)");
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_farbe) VALUES (1, 500, 1, 'L-1', 'R')");
            // Size group 1 maps pos_ref 1 to size 38 and pos_ref 2 to size 39; bpag and kubp rows
            // refer to sizes by pos_ref.
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse, grps_druck) VALUES (1, '1', 1, '38', '38'), (1, '1', 2, '39', '39')");
            Sql("INSERT dbo.bkop (bkop_mandant, bkop_bestnr, bkop_auftragsnr, bkop_key_lief, bkop_bestellt, bkop_statusWE, bkop_editdat, bkop_key_saison, bkop_memo) VALUES " +
                "(1, 77, 'A77', 9, @p0, 1, @p0, 30, 'Hallo'), (1, 78, 'A78', 9, @p1, 0, @p1, 30, NULL)", Jan, Mrz);
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_key_agru, bpar_key_aaus, bpar_lfd_nr, bpar_statusWe, bpar_liefzeit, bpar_kurs, bpar_waer) VALUES " +
                "(1, 77, 500, 1, 1, 1, @p0, 1, 'EUR'), (1, 78, 500, 1, 1, 0, @p0, 1, 'EUR')", Mrz);
            // Order 77 has two sizes for branch 3: 2 pieces with none received, and 3 pieces with
            // 1 received, each at EK 10, gross 20 and VK 50. Order 78 has 1 piece for branch 4.
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_key_agru, bpag_key_aaus, bpag_lfd_nr, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_eing_menge, bpag_ek, bpag_ek_brutto, bpag_ek_kosten, bpag_vk_soll_brutto, bpag_liefzeit) VALUES " +
                "(1, 77, 500, 1, 1, 1, 3, 2, 0, 10, 20, 1, 50, @p0), (1, 77, 500, 1, 1, 2, 3, 3, 1, 10, 20, 1, 50, @p1), (1, 78, 500, 1, 1, 1, 4, 1, 0, 10, 20, 0, 50, @p0)", Mrz, Mrz.AddDays(7));
            Sql("INSERT dbo.kund (kund_mandant, kund_key_kund, kund_kund, kund_kurz) VALUES (1, 5, 1005, 'Meier')");
            Sql("INSERT dbo.adre (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_kategorie, adre_name1, adre_name2) VALUES (1, 5, 2, 1, 0, 'Max', 'Meier')");
            Sql("INSERT dbo.diku (diku_mandant, diku_key_diku, diku_bestnr, diku_key_agru, diku_key_aaus, diku_lfdnr, diku_key_fili, diku_key_kund, diku_ansart) VALUES (1, 1, 77, 500, 1, 1, 3, 5, 1)");
            Sql("INSERT dbo.bldi (bldi_key_diku, bldi_key_blgk) VALUES (1, 8)");
            Sql("INSERT dbo.blgk (blgk_key_blgk, blgk_belegnummer) VALUES (8, 'B-8')");
            // Order 77 has two send entries, and the later one is expected as gesendet.
            Sql("INSERT dbo.edex (edex_mandant, edex_bestnr, edex_gesendet) VALUES (1, 77, @p0), (1, 77, @p1)", Jan, Jan.AddDays(1));
        }

        private static void _PruefeBestellung77(LieferantenBestellung b)
        {
            Assert.Equal("A77", b.bkop_Auftragsnr);
            // Menge 5 is 2 + 3 pieces; EK_Netto 50 is 5 × 10, Ek_brutto 100 is 5 × 20 and VK_Wert
            // 250 is 5 × 50.
            Assert.Equal(5m, b.Menge);
            Assert.Equal(50m, b.EK_Netto);
            Assert.Equal(100m, b.Ek_brutto);
            Assert.Equal(250m, b.VK_Wert);
            // MengeOffen is 5 ordered minus 1 received.
            Assert.Equal(4m, b.MengeOffen);
            Assert.Equal(52m, b.Rabatt);
            Assert.Equal(1, b.AnzahlArtikel);
            Assert.True(b.MBW);
            Assert.Equal("Nord", b.fili_kurz);
            Assert.Equal("Sommer", b.sais_bez);
            Assert.Equal(Jan.AddDays(1), b.gesendet);
            // Liefertermin1 is the earlier of the two bpag delivery dates.
            Assert.Equal(Mrz, b.Liefertermin1);
            // Kunde joins the customer number with adre_name1 and adre_name2.
            Assert.Equal("1005 Max Meier", b.Kunde);
            // The display text adds a second line with the receipt number and a trailing space.
            Assert.Equal("1005 Max Meier\r\nB-8 \r\n", b.AnzeigeTextFuerKundenbestellung);
        }

        [Fact]
        public void LieferantenBestellungMapper_laedt_Bestellungen_fuer_Filter_und_Nummern()
        {
            _Bestellungen();
            Sql("INSERT dbo.ambm (ambm_mandant, ambm_key_lief, ambm_key_agru, ambm_key_aaus, ambm_mindest_menge) VALUES (1, 9, 500, 1, 1), (1, 9, 500, 2, 10)");
            // Order 78 gets a second position, variant 2 of article 500, with 2 pieces at 10.
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_key_agru, bpar_key_aaus, bpar_lfd_nr, bpar_statusWe) VALUES (1, 78, 500, 2, 2, 0)");
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_key_agru, bpag_key_aaus, bpag_lfd_nr, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_eing_menge, bpag_ek) VALUES (1, 78, 500, 2, 2, 1, 4, 2, 0, 10)");
            var mapper = new LieferantenBestellungMapper();
            mapper.InitialisiereMapper(Db);

            var alle = mapper.LadeAlleBestellungenFuerFilter(Server, 1, null, null, null, null, false, null, null, 0);
            Assert.Equal(new[] { "A77", "A78" }, alle.Select(b => b.bkop_Auftragsnr));
            _PruefeBestellung77(alle[0]);
            // Order 78 has no customer reservation, so Kunde is an empty string rather than null.
            Assert.Equal(string.Empty, alle[1].Kunde);
            // Order 78 now sums to 1 + 2 = 3 pieces and 10 + 20 = 30 EK.
            Assert.Equal((3m, 30m), (alle[1].Menge, alle[1].EK_Netto));
            // With 0 as the second argument, only order 78, the one with status 0, is returned.
            Assert.Equal("A78", mapper.LadeAlleBestellungenFuerFilter(Server, 0, null, null, null, null, false, null, null, 0).Single().bkop_Auftragsnr);
            // Passing article number 4711, true and order number A77 narrows the result to that
            // order.
            Assert.Equal("A77", mapper.LadeAlleBestellungenFuerFilter(Server, 1, null, null, "4711", null, true, "A77", null, 0).Single().bkop_Auftragsnr);
            // Repeating the first query on the same instance returns the same two orders.
            Assert.Equal(2, mapper.LadeAlleBestellungenFuerFilter(Server, 1, null, null, null, null, false, null, null, 0).Count);

            // A fresh instance, without InitialisiereMapper, also loads order 78 by its number.
            Assert.Equal("A78", new LieferantenBestellungMapper().LadeBestellungenFuer(Server, new List<int> { 78 }).Single().bkop_Auftragsnr);
            // An empty number list yields an empty result.
            Assert.Empty(mapper.LadeBestellungenFuer(Server, new List<int>()));
        }

        [Fact]
        public void LieferantenBestellungEncMapper_liest_Kunden_aus_verschluesselten_Adressen()
        {
            _Bestellungen();
            // With adre emptied, the customer name can only come from adrek.
            Sql("DELETE FROM dbo.adre");
            Sql("INSERT dbo.adrek (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_name1, adre_name2) VALUES (1, 5, 2, 1, 'Max', 'Meier')");
            var mapper = new LieferantenBestellungEncMapper();
            mapper.InitialisiereMapper(Db);

            // The same checks as for the plain mapper must pass, including "1005 Max Meier".
            _PruefeBestellung77(mapper.LadeBestellungenFuer(Server, new List<int> { 77 }).Single());
        }

        [Fact]
        public void LieferantenBestellungDetailsMapper_laedt_Positionen_mit_Groessen()
        {
            _Bestellungen();
            // Order 78 gets a further bpag row for branch 3 with 4 pieces, so the query over both
            // orders returns positions of both, and Single picks the one for order 77.
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_key_agru, bpag_key_aaus, bpag_lfd_nr, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_eing_menge, bpag_liefzeit) VALUES (1, 78, 500, 1, 1, 1, 3, 4, 0, @p0)", Mrz);
            var mapper = new LieferantenBestellungDetailsMapper();
            mapper.InitialisiereMapper(Db);

            var position = mapper.LadeBestellungDetailsFuerFilter(Server, new List<int> { 77, 78 }, true, null, null, null).Single(p => p.bkop_bestnr == 77);
            Assert.Equal(5m, position.Menge);
            // The received quantity is Menge minus MengeOffen: 5 - 4 = 1.
            Assert.Equal(1m, position.Menge - position.MengeOffen);
            // The first Sortiment line holds the sizes right-aligned in seven characters each, so
            // five spaces precede 38.
            Assert.Equal("     38     39", position.Sortiment.Split("\r\n")[0]);
            // The second line holds the pieces per size, 2 and 3, separated by spaces.
            Assert.Equal(new[] { 2m, 3m }, position.Sortiment.Split("\r\n")[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(decimal.Parse));
            Assert.Equal("Nord", position.AnFiliale);
            Assert.Equal(500, position.agru_key_agru);
            Assert.Equal("1005 Max Meier", position.Kunde);
            Assert.Equal(52m, position.Rabatt);
            // With false and the pattern X%, order 77 yields no position.
            Assert.Empty(mapper.LadeBestellungDetailsFuerFilter(Server, new List<int> { 77 }, false, "X%", null, null));

            var enc = new LieferantenBestellungDetailsEncMapper();
            enc.InitialisiereMapper(Db);
            // adrek now names the customer Eva while adre still says Max, so the result shows
            // which table the Enc mapper reads.
            Sql("INSERT dbo.adrek (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_name1, adre_name2) VALUES (1, 5, 2, 1, 'Eva', 'Meier')");
            // The pattern L% lets the position of order 77 through, unlike X% above.
            Assert.Equal("1005 Eva Meier", enc.LadeBestellungDetailsFuerFilter(Server, new List<int> { 77 }, false, "L%", null, null).Single().Kunde);
        }

        [Fact]
        public void LieferantenBestellungPositionKundenbestellungMapper_liest_Kundenbestellungen()
        {
            _Bestellungen();
            // Only bon 900 gets a kubk header, which links it to customer 5.
            Sql("INSERT dbo.kubk (kubk_mandant, kubk_key_fili, kubk_kasse, kubk_key_kast, kubk_bonnr, kubk_key_kund) VALUES (1, 3, 1, 1, 900, 5)");
            // Both bons have a position for size pos_ref 2 of article 500/1.
            Sql("INSERT dbo.kubp (kubp_mandant, kubp_key_fili, kubp_kasse, kubp_key_kast, kubp_bonnr, kubp_pos_ref, kubp_key_agru, kubp_key_aaus) VALUES (1, 3, 1, 1, 900, 2, 500, 1), (1, 3, 1, 1, 901, 2, 500, 1)");
            var mapper = new LieferantenBestellungPositionKundenbestellungMapper();
            mapper.InitialisiereMapper(Db);

            // The position on bon 901, which has no kubk header, yields no row, so exactly one row
            // comes back.
            var zeile = mapper.HoleAlle(Server).Single();
            Assert.Equal(1005m, zeile.kund_kund);
            Assert.Equal("Meier", zeile.kund_kurz);
            // pos_ref 2 resolves through grps to size 39.
            Assert.Equal("39", zeile.grps_groesse);
        }

        [Fact]
        public void OrderMapper_und_OrderDetailMapper_lesen_Auftraege_und_Positionen()
        {
            _Bestellungen();
            var orderMapper = new OrderMapper();
            orderMapper.InitialisiereMapper(Db);

            var order = orderMapper.HoleAlleFuerParameter(Server, new OrderFilterParameter { Status = 1 }).First();
            Assert.Equal("A77", order.bkop_auftragsnr);
            Assert.Equal(5m, order.menge);
            Assert.Equal(1, order.art);
            // liefertermin2 is the later bpag delivery date, seven days after the first.
            Assert.Equal(Mrz.AddDays(7), order.liefertermin2);
            Assert.Equal(3m, order.anFiliale1);
            // Status 4 with a start date after Mrz finds nothing in this seed.
            Assert.Empty(orderMapper.HoleAlleFuerParameter(Server, new OrderFilterParameter { Status = 4, DatumAb = Mrz.AddDays(1) }));
            // The LiefArtNr pattern L* still lets A77 through; the aaus_lianr of its article is
            // L-1.
            Assert.Single(orderMapper.HoleAlleFuerParameter(Server, new OrderFilterParameter { Status = 1, LiefArtNr = "L*" }).Where(o => o.bkop_auftragsnr == "A77"));

            var detailMapper = new OrderDetailMapper();
            detailMapper.InitialisiereMapper(Db);
            // The filter is built by hand from field, operator and value instead of through
            // FilterkriterienFuer.
            var detail = detailMapper.HoleAlleFuerFilter(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "bkop_bestnr", Operator = Operator.Gleich, Wert = 77 } }).Single();
            // Sizes come back in size-group order, 38 then 39.
            Assert.Equal(new[] { "38", "39" }, detail.Groessen.Select(g => g.grps_groesse));
            Assert.Equal(5m, detail.Menge);
            Assert.Equal(50m, detail.EkNetto);
            // The memo is compared after Trim, so padding around Hallo does not affect the check.
            Assert.Equal("Hallo", detail.Bemerkung.Trim());
            // A server for mandant 2 sees none of the mandant-1 seed, even with an empty filter.
            Assert.Empty(detailMapper.HoleAlleFuerFilter(new ServerParameter { Mandant = 2 }, new List<Filterkriterium>()));
        }
    

        [Fact]
        public void BestellArtikelMapper_liest_die_Artikel_des_Bestellbriefs()
        {
            _Bestellungen();
            Sql("INSERT dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 'R', 'rot')");
            var mapper = new BestellArtikelMapper();
            mapper.InitialisiereMapper(Db);

            // Sortierung bpar_bestnr DESC puts order 78 before order 77.
            var alle = mapper.HoleAlleFuerParameter(Server, new BestellParameter { BestellNr = new List<int> { 77, 78 }, Sortierung = "bpar_bestnr DESC" }, 0);
            Assert.Equal(new[] { 78, 77 }, alle.Select(a => a.Bpar.bpar_bestnr));
            Assert.Equal("rot", alle[0].LiefFarbe);
            Assert.Equal("Sommer", alle[0].Saison);
            Assert.Equal("4711", alle[0].Agru.agru_anr);
            Assert.Equal("L-1", alle[0].Aaus.aaus_lianr);
            // Art.Werte gives access to bpar columns by name.
            Assert.Equal("EUR", alle[0].Art.Werte["bpar_waer"]);

            // Grouped by branch with 4 as the branch argument, only order 78 comes back, because
            // its single bpag row is for branch 4.
            var filiale = mapper.HoleAlleFuerParameter(Server, new BestellParameter { BestellNr = new List<int> { 77, 78 }, Gruppierung = BestellBriefGruppierung.Filiale }, 4).Single();
            Assert.Equal(78, filiale.Bpar.bpar_bestnr);
            Assert.Equal(4, filiale.KeyFili);
            // An empty order-number list throws ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.HoleAlleFuerParameter(Server, new BestellParameter { BestellNr = new List<int>() }, 0));
        }

        [Fact]
        public void BestellSortimenteMapper_liest_Groessen_mit_Preisen()
        {
            _Bestellungen();
            // Order 78 gets rate 1.5 so that the conversion below shows up.
            Sql("UPDATE dbo.bpar SET bpar_kurs = 1.5 WHERE bpar_bestnr = 78");
            // Adds an EAN for size pos_ref 2 from supplier 9.
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_pos_ref, aean_key_lief, aean_ean13) VALUES (1, 500, 1, 2, 9, '4006381333931')");
            var mapper = new BestellSortimenteMapper();
            mapper.InitialisiereMapper(Db);

            // For branch 3, only the two sizes of order 77 qualify, because the only row of order
            // 78 is for branch 4.
            var sortimente = mapper.HoleAlleFuerParameter(Server, new BestellParameter { BestellNr = new List<int> { 77, 78 }, Gruppierung = BestellBriefGruppierung.JeBestellungUndFiliale }, 3);
            Assert.Equal(new[] { "38", "39" }, sortimente.Select(s => s.Grps.grps_groesse));
            // EkNetto is pieces × EK at rate 1: 2 × 10 = 20 and 3 × 10 = 30.
            Assert.Equal(new[] { 20m, 30m }, sortimente.Select(s => s.EkNetto));
            // Only size 39 (pos_ref 2) has an aean entry.
            Assert.Equal("4006381333931", sortimente[1].Ean);
            Assert.Equal("Nord", sortimente[0].Fili.fili_kurz);

            var umgerechnet = mapper.HoleAlleFuerParameter(Server, new BestellParameter { BestellNr = new List<int> { 78 }, Gruppierung = BestellBriefGruppierung.JeBestellung }, 0).Single();
            // One piece at EK 10 and gross 20, times rate 1.5, gives 15 and 30.
            Assert.Equal(15m, umgerechnet.EkNetto);
            Assert.Equal(30m, umgerechnet.EkBrutto);
        }

        [Fact]
        public void BestellFilialeMapper_und_BestellMandantMapper_lesen_Briefkopf_und_Filialen()
        {
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 3, 3, 'Nord'), (1, 4, 4, 'Sued')");
            // Branch 3 has addresses with ansart 1 and ansart 2, branch 4 only one with ansart 1;
            // the typ 5 row is the one BestellMandantMapper returns.
            Sql("INSERT dbo.adre (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_name1, adre_ort) VALUES (1, 3, 3, 1, 'Filiale Nord', 'Kiel'), (1, 3, 3, 2, 'Lieferadresse Nord', 'Kiel'), " +
                "(1, 4, 3, 1, 'Filiale Sued', 'Ulm'), (1, 1, 5, 1, 'Schuh GmbH', 'Bonn')");
            // Bank 4 has a deletion date.
            Sql("INSERT dbo.bank (bank_mandant, bank_key_bank, bank_typ, bank_name, bank_deldat) VALUES (1, 3, 3, 'Sparkasse', NULL), (1, 4, 3, 'Alt', @p0)", Jan);
            Sql("INSERT dbo.mans (mans_mandant, mans_key_mans, mans_brief_firmenlogo) VALUES (1, 1, 'logo.png')");
            Sql("INSERT dbo.mand (mand_mandant, mand_name) VALUES (1, 'Hauptmandant')");
            var filialMapper = new BestellFilialeMapper();
            filialMapper.InitialisiereMapper(Db);

            var filialen = filialMapper.HoleAlle(Server).OrderBy(f => f.Fili.fili_key_fili).ToList();
            // Branch 3 shows its ansart 2 address, while branch 4, which has only ansart 1, shows
            // that address.
            Assert.Equal(new[] { "Lieferadresse Nord", "Filiale Sued" }, filialen.Select(f => f.Adre.adre_name1));
            Assert.Equal("Sparkasse", filialen[0].Bank.bank_name);
            // The deleted bank of branch 4 leaves a Bank object with a null name, not a null Bank.
            Assert.Null(filialen[1].Bank.bank_name);

            var mandantMapper = new BestellMandantMapper();
            mandantMapper.InitialisiereMapper(Db);
            var mandant = mandantMapper.HoleAlle(Server).Single();
            Assert.Equal("Schuh GmbH", mandant.Adre.adre_name1);
            Assert.Equal("logo.png", mandant.Mans.mans_brief_firmenlogo);
            Assert.Equal("Hauptmandant", mandant.Mand.mand_name);
        }

        [Fact]
        public void DlieMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new DlieMapper();
            mapper.InitialisiereMapper(Db);
            var dlie = new Dlie { dlie_mandant = 1, dlie_jobnr = 5, dlie_bkor_nummer = 9, dlie_editor = 7, dlie_editdat = Jan };
            mapper.Speichere(Server, dlie);
            // Adds a second entry, job 6, for the same bkor number.
            mapper.Speichere(Server, new Dlie { dlie_mandant = 1, dlie_jobnr = 6, dlie_bkor_nummer = 9, dlie_editdat = Jan });
            dlie.dlie_editor = 8;
            // Saving the first object again after changing the editor updates its row, so there
            // are still only two rows.
            mapper.Speichere(Server, dlie);

            Assert.Equal(8, mapper.HoleAlle(Server).Single(d => d.dlie_jobnr == 5).dlie_editor);
            // A null filter returns all rows.
            Assert.Equal(2, mapper.HoleEinfacheListeFuerFilter(Server, null).Count);
            mapper.Loesche(Server, dlie);
            // Deleting job 5 leaves only job 6.
            Assert.Equal(6, mapper.HoleAlle(Server).Single().dlie_jobnr);
            // An empty Dlie without keys throws ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Dlie()));
        }
    }
}
