/*
 * Tests AnbPositionMapper against a test database. Each test seeds tables through Sql, gets an
 * initialised mapper from _Mapper, calls one read or update method with Server, and then checks
 * either the returned objects or the columns it reads back with Wert. _Auftragsdaten lays down one
 * linked data set that all read tests share, so each expected quantity, price and text in those
 * tests can be traced to one of its rows. Update tests seed only the columns they touch. They also
 * check that rows outside the given keys, mandant or status keep their old values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GlobaleDefinitionen;
using Implementationen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// AnbPositionMapper: the order-processing lists (plain and encrypted statement factory, as
    /// option 5010 says) and its updates.
    /// </summary>
    public class AnbPositionMapperTests : DatenbankTest
    {
        /// <summary>
        /// Returns a new mapper bound to Db on each call. A test that needs several calls against
        /// the same instance keeps one in a local variable.
        /// </summary>
        private AnbPositionMapper _Mapper()
        {
            var mapper = new AnbPositionMapper();
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        /// <summary>
        /// Order 100 with two open sizes and a customer order, its goods receipt 900, a receipt 901
        /// without order and a dispatch advice 70 without order, all of supplier 30.
        /// </summary>
        private void _Auftragsdaten(string adreTabelle = "adre", object name1 = null)
        {
            // Article 500 uses size grid 3, whose sizes 38 and 39 come from grps. It also has
            // variant 1, supplier 30 and season 2, and the rows below reuse these keys.
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_matchcode, agru_anr, agru_libez, agru_key_lief, agru_key_saison, agru_gg, agru_Trademark, agru_warengrp) VALUES (1, 500, 4711, '4711', 'Pumps', 30, 2, 3, 'TM', 'WG1')");
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_ordernr, aaus_farbe, aaus_lianr_bereinigt) VALUES (1, 500, 1, 'L-1', 'O-1', 'rot', 'L1')");
            Sql("INSERT dbo.attr (attr_mandant, attr_key_agru, attr_key_aaus, attr_vedes_lieferantenanr) VALUES (1, 500, 1, 'V-99')");
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, 3, 1, '38'), (1, 3, 2, '39')");
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 10, 1, 'Mitte')");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 30, 7001, 'Schuh AG')");
            Sql("INSERT dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 'rot', 'Rot')");
            Sql("INSERT dbo.sais (sais_mandant, sais_key_saison, sais_saison, sais_bez) VALUES (1, 2, 26, 'Frühjahr 26')");
            // Order 100 has statusWE 1 on its head, line and sizes, and the first test expects
            // this state to read as "Bestellt". The line's currency is USD at rate 1.08.
            Sql("INSERT dbo.bkop (bkop_mandant, bkop_bestnr, bkop_key_lief, bkop_auftragsnr, bkop_auftrag_lief, bkop_key_saison, bkop_statusWE) VALUES (1, 100, 30, 'A-100', 'LA-1', 2, 1)");
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_waer, bpar_kurs, bpar_statusWE, bpar_Valuta) VALUES (1, 100, 1, 500, 1, 'USD', 1.08, 1, 30)");
            Sql(@"INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_menge, bpag_eing_menge, bpag_ek, bpag_ek_lief, bpag_ek_brutto, bpag_ek_kosten, bpag_vk_soll_brutto, bpag_liefzeit, bpag_statusWE)
                  VALUES (1, 100, 1, 500, 1, 10, 1, 10, 4, 20, 18, 25, 1, 59.95, '2026-04-01', 1), (1, 100, 1, 500, 1, 10, 2, 5, 0, 20, 18, 25, 1, 59.95, '2026-04-01', 1)");
            // Assigns one piece of size 1 to customer 77. The bldi row links this assignment
            // through diku key 1 to receipt B-1, and together these supply the customer-number,
            // name and receipt parts of Kundenbestellung.
            Sql("INSERT dbo.diku (diku_mandant, diku_key_diku, diku_key_kund, diku_ansart, diku_bestnr, diku_lfdnr, diku_key_agru, diku_key_aaus, diku_pos_ref, diku_key_fili, diku_menge) VALUES (1, 1, 77, 1, 100, 1, 500, 1, 1, 10, 1)");
            Sql("INSERT dbo.kund (kund_mandant, kund_key_kund, kund_kund) VALUES (1, 77, 4711)");
            // Writes to adre unless adreTabelle names another table. With name1 null, both names
            // go in as text. Otherwise name1 goes in as passed and the second name as its UTF-8
            // bytes, so the byte-column table holds the same text.
            Sql("INSERT dbo." + adreTabelle + " (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_kategorie, adre_name1, adre_name2) VALUES (1, 77, 2, 1, 0, @p0, @p1)", name1 ?? "Erika", name1 == null ? (object)"Muster" : Encoding.UTF8.GetBytes("Muster"));
            Sql("INSERT dbo.bldi (bldi_key_diku, bldi_key_blgk) VALUES (1, 5)");
            Sql("INSERT dbo.blgk (blgk_key_blgk, blgk_belegnummer) VALUES (5, 'B-1')");
            // Goods receipt 900 carries delivery note LS-9 and an invoice number. Receipt 901 has
            // no invoice, and both receipts belong to supplier 30.
            Sql("INSERT dbo.wkop (wkop_mandant, wkop_key_wkop, wkop_key_lief, wkop_lieferschein_lief, wkop_Eingangsdatum, wkop_rechn_nr) VALUES (1, 900, 30, 'LS-9', '2026-03-20', 'R-1'), (1, 901, 30, 'LS-8', '2026-03-21', NULL)");
            Sql("INSERT dbo.wpar (wpar_mandant, wpar_key_wkop, wpar_key_wpar, wpar_key_agru, wpar_key_aaus) VALUES (1, 900, 1, 500, 1), (1, 901, 1, 500, 1)");
            Sql("INSERT dbo.wpag (wpag_mandant, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag, wpag_key_fili, wpag_pos_ref, wpag_menge, wpag_bestnr, wpag_lfd_nr, wpag_verteilt) VALUES (1, 900, 1, 1, 10, 1, 4, 100, 1, 0), (1, 901, 1, 5, 10, 1, 2, NULL, NULL, 0)");
            // Purchase prices for the unordered receipt 901 (net 19, gross 24), read back as
            // EkNettoEinzelpreis and EkBruttoEinzelpreis.
            Sql("INSERT dbo.bebw (bebw_mandant, bebw_key_wkop, bebw_key_wpag, bebw_key_agru, bebw_key_aaus, bebw_key_fili, bebw_pos_ref, bebw_EK_Preis_Netto, bebw_EK_Preis_Brutto) VALUES (1, 901, 5, 500, 1, 10, 1, 19, 24)");
            // Dispatch advice 70 has one position: 3 pieces of size 2 with nothing received yet,
            // status 2 and delivery note DL-1.
            Sql("INSERT dbo.dadk (dadk_mandant, dadk_key_dadk, dadk_key_lief, dadk_key_fili, dadk_lieferdatum) VALUES (1, 70, 30, 10, '2026-04-10')");
            Sql("INSERT dbo.dadp (dadp_mandant, dadp_key_dadp, dadp_key_dadk, dadp_key_agru, dadp_key_aaus, dadp_pos_ref, dadp_menge, dadp_we_menge, dadp_status, dadp_lieferscheinnummer) VALUES (1, 700, 70, 500, 1, 2, 3, 0, 2, 'DL-1')");
        }

        [Fact]
        public void HoleAlleAnbPositionenFuer_Auswahl_gibt_Bestellung_Wareneingaenge_und_Lieferavis()
        {
            _Auftragsdaten();
            // Set before the read. The expected VedesLieferantenAnr V-99 comes from the attr row.
            Server.IposVedes = true;
            // Supplier 30 plus a lowercase part of the model text, which the article's agru_libez
            // 'Pumps' is expected to match.
            var filter = new AnbAuftragsauswahlFilterParameter { KeyLief = 30, Modell = "pum" };

            var positionen = _Mapper().HoleAlleAnbPositionenFuer(Server, filter);

            // Order positions carry their order number, while the unordered receipt and the advice
            // carry 0. The expected sequence is order line, receipt 901, receipt 900, advice 70.
            Assert.Equal(new[] { 100, 0, 100, 0 }, positionen.Select(p => p.BestellNr));
            var bestellung = positionen[0];
            // Open quantities are 10 - 4 = 6 for size 38 and 5 - 0 = 5 for size 39.
            Assert.Equal(new[] { 6, 5 }, bestellung.Groessen.Select(g => g.OffeneDispoMenge));
            Assert.Equal(new[] { "38", "39" }, bestellung.Groessen.Select(g => g.Groesse));
            Assert.Equal(("Bestellt", "USD", 1.08m, "V-99"), (bestellung.Bestellstatus, bestellung.Waehrung, bestellung.Kurs, bestellung.VedesLieferantenAnr));
            Assert.Equal(("Schuh AG", "Rot", "Frühjahr 26", "A-100"), (bestellung.Lieferant, bestellung.Farbe, bestellung.Saison, bestellung.EigeneAuftragsnummer));
            // Built from customer number 4711, then '::', then both name parts joined by a space,
            // then ';;', then the receipt number from blgk.
            Assert.Equal("4711::Erika Muster;;B-1", bestellung.Groessen[0].Kundenbestellung);
            // The unordered receipt 901 takes its net price 19 from bebw and its received quantity
            // 2 from wpag.
            Assert.Equal((19m, 2), (positionen[1].EkNettoEinzelpreis, positionen[1].Groessen.Single().WeMenge));
            // Receipt 900 is listed apart from the order line it books against, with its 4 pieces
            // and delivery note LS-9.
            Assert.Equal((900, 4, "LS-9"), (positionen[2].KeyWkop, positionen[2].Groessen.Single().WeMenge, positionen[2].Lieferscheinnummer));
            Assert.Equal((3, "DL-1"), (positionen[3].DesAdvMenge, positionen[3].Lieferscheinnummer));

            // No rows exist for supplier 31, so the result is an empty list rather than null.
            Assert.Empty(_Mapper().HoleAlleAnbPositionenFuer(Server, new AnbAuftragsauswahlFilterParameter { KeyLief = 31 }));
            // With only open advices requested and no other filter, the single result is advice 70
            // with its 3 pieces.
            Assert.Equal(3, _Mapper().HoleAlleAnbPositionenFuer(Server, new AnbAuftragsauswahlFilterParameter { NurOffeneDesAdvAnzeigen = true }).Single().DesAdvMenge);
        }

        [Fact]
        public void HoleAlleAnbPositionenFuer_liest_Kundennamen_verschluesselt_wenn_Option_5010_gesetzt()
        {
            // Customer names go into adrek as UTF-8 bytes, and option 5010 is set to '1' for
            // mandant 1.
            _Auftragsdaten("adrek", Encoding.UTF8.GetBytes("Erika"));
            Sql("INSERT dbo.opti (opti_mandant, opti_option, opti_wert) VALUES (1, 5010, '1')");

            var positionen = _Mapper().HoleAlleAnbPositionenFuer(Server, new AnbAuftragsauswahlFilterParameter { KeyAgru = 500, AlleArtikelAnzeigen = true });

            // The expected Kundenbestellung text is the same as in the plain test, so the byte
            // columns must come back as readable names.
            Assert.Equal("4711::Erika Muster;;B-1", positionen.First().Groessen[0].Kundenbestellung);
            // Filtering by article 500 with AlleArtikelAnzeigen expects five positions, one more
            // than the supplier and model filter returned in the first test.
            Assert.Equal(5, positionen.Count);
        }

        [Fact]
        public void HoleAlleAnbPositionenOhneAuftrag_und_DesAdv_lesen_die_ausgewaehlten_Positionen()
        {
            _Auftragsdaten();
            var mapper = _Mapper();

            // Positions without order are selected by receipt head key and line key.
            var ohneAuftrag = mapper.HoleAlleAnbPositionenOhneAuftragFuer(Server, new[] { new AnbAusgewaehltePosition { KeyWkop = 901, KeyWpar = 1 } }).Single();
            // Advice positions are selected by the advice head key alone.
            var desAdv = mapper.HoleAlleAnbPositionenDesAdvFuer(Server, new[] { new AnbAusgewaehltePosition { KeyDadk = 70 } }).Single();

            // The gross price 24 comes from bebw, and the received quantity 2 comes from wpag of
            // receipt 901.
            Assert.Equal((901, 24m, 2), (ohneAuftrag.KeyWkop, ohneAuftrag.EkBruttoEinzelpreis, ohneAuftrag.Groessen.Single().WeMenge));
            // The advice's single position is size 2. Its booking quantity equals the advised 3,
            // since dadp_we_menge is 0.
            Assert.Equal((3, 2, 3), (desAdv.DesAdvMenge, desAdv.Groessen.Single().PosRef, desAdv.Groessen.Single().BuchungsMenge));
        }

        [Fact]
        public void AktualisiereBestellstatus_setzt_nur_offene_Zeilen_der_Bestellungen()
        {
            // Order 102 already has status 2 on its head and size. This shows that only rows still
            // at 0 are changed.
            Sql("INSERT dbo.bkop (bkop_mandant, bkop_bestnr, bkop_statusWE) VALUES (1, 100, 0), (1, 101, 0), (1, 102, 2)");
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_statusWE) VALUES (1, 100, 1, 500, 1, 0), (1, 101, 1, 500, 1, 0)");
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_statusWE) VALUES (1, 100, 1, 500, 1, 10, 1, 0), (1, 102, 1, 500, 1, 10, 1, 2)");

            // Orders 100 and 102 are passed with status 1. Order 101 is not in the list and must
            // stay at 0.
            Assert.False(_Mapper().AktualisiereBestellstatus(Server, new List<int> { 100, 102 }, 1).HatFehler());

            // Head statuses in order-number order: 100 is set to 1, 101 is untouched, and 102
            // keeps its 2.
            Assert.Equal("1,0,2", Wert("SELECT group_concat(bkop_statusWE, ',') FROM (SELECT bkop_statusWE FROM dbo.bkop ORDER BY bkop_bestnr)"));
            // The update also writes the editor column on the changed head.
            Assert.Equal(7, Convert.ToInt32(Wert("SELECT bkop_editor FROM dbo.bkop WHERE bkop_bestnr = 100")));
            Assert.Equal(1, Convert.ToInt32(Wert("SELECT bpar_statusWE FROM dbo.bpar WHERE bpar_bestnr = 100")));
            // On the size rows, order 100 moves from 0 to 1 and order 102 keeps its 2.
            Assert.Equal("1,2", Wert("SELECT group_concat(bpag_statusWE, ',') FROM (SELECT bpag_statusWE FROM dbo.bpag ORDER BY bpag_bestnr)"));
        }

        [Fact]
        public void AktualisiereGeprueft_setzt_Pruefdatum_der_angegebenen_Positionen()
        {
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref) VALUES (1, 100, 1, 500, 1, 10, 1), (1, 100, 1, 500, 1, 10, 2), (1, 100, 2, 500, 1, 10, 1), (1, 101, 1, 500, 1, 10, 1)");
            // The parameters name order, line, article, variant and branch but no size, so one
            // entry covers every size of that line.
            var liste = new List<BpagParameter>
            {
                new BpagParameter { BestNr = 100, LfdNr = 1, KeyAgru = 500, KeyAaus = 1, KeyFili = 10 },
                new BpagParameter { BestNr = 101, LfdNr = 1, KeyAgru = 500, KeyAaus = 1, KeyFili = 10 }
            };

            _Mapper().AktualisiereGeprueft(Server, liste);

            Assert.Equal(3L, Convert.ToInt64(Wert("SELECT COUNT(*) FROM dbo.bpag WHERE bpag_geprueft IS NOT NULL")));
            Assert.Equal(DBNull.Value, Wert("SELECT bpag_geprueft FROM dbo.bpag WHERE bpag_lfd_nr = 2"));
        }

        [Fact]
        public void AktualisiereStatus_erledigt_die_gefilterten_Avispositionen_und_verlangt_einen_Filter()
        {
            // Position 700 matches the filter. Position 701 has another advice head and 702
            // another mandant, so both must keep status 2.
            Sql("INSERT dbo.dadp (dadp_mandant, dadp_key_dadp, dadp_key_dadk, dadp_status) VALUES (1, 700, 70, 2), (1, 701, 71, 2), (2, 702, 70, 2)");
            var mapper = _Mapper();

            // Filters on advice head 70 and is expected to succeed.
            Assert.False(mapper.AktualisiereStatus(Server, Filterkriterium.FilterkriterienFuer(Filtertyp.ANZEIGEN, Operator.Gleich, "dadp_key_dadk", 70)).HatFehler());
            // An empty filter list is reported as an error. The status check below shows that this
            // call changed no row.
            Assert.True(mapper.AktualisiereStatus(Server, new List<Filterkriterium>()).HatFehler());

            // Only position 700 changed. The unchanged 701 and 702 also show that the empty-filter
            // call wrote nothing.
            Assert.Equal("7,2,2", Wert("SELECT group_concat(dadp_status, ',') FROM (SELECT dadp_status FROM dbo.dadp ORDER BY dadp_key_dadp)"));
            Assert.Equal(7, Convert.ToInt32(Wert("SELECT dadp_editor FROM dbo.dadp WHERE dadp_key_dadp = 700")));
        }

        [Fact]
        public void AktualisiereWkopDaten_schreibt_Lieferschein_und_Rechnung_und_behaelt_leere_Werte()
        {
            // Three receipts with old delivery-note and invoice values. Receipt 902 stays outside
            // the update list.
            Sql("INSERT dbo.wkop (wkop_mandant, wkop_key_wkop, wkop_lieferschein_lief, wkop_rechn_nr) VALUES (1, 900, 'LS-alt', 'R-alt'), (1, 901, 'LS-alt', 'R-alt'), (1, 902, 'LS-alt', 'R-alt')");

            // Passes a null delivery note and invoice R-9 for receipts 900 and 901, with an
            // invoice date that carries a time of day.
            Assert.False(_Mapper().AktualisiereWkopDaten(Server, new List<int> { 900, 901 }, null, "R-9", new DateTime(2026, 3, 5, 17, 0, 0)).HatFehler());

            // The null delivery note left LS-alt in place, while the invoice number and date were
            // written. CONVERT style 120 cut to 10 characters compares the date part only.
            Assert.Equal("LS-alt|R-9|2026-03-05", Wert("SELECT wkop_lieferschein_lief + '|' + wkop_rechn_nr + '|' + CONVERT(VARCHAR(10), wkop_Rechn_dat, 120) FROM dbo.wkop WHERE wkop_key_wkop = 901"));
            // Receipt 902 was not listed, so it keeps its old invoice number.
            Assert.Equal("R-alt", Wert("SELECT wkop_rechn_nr FROM dbo.wkop WHERE wkop_key_wkop = 902"));
        }
    }
}
