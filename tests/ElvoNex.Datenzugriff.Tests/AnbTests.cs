/*
 * Tests the smaller mappers and helpers around order positions against a test database. They cover
 * delivery dates, block-wise check stamps, size breakdown and plan rows, open dispositions and
 * customer assignment views. Most tests start from _Bestellung, which seeds two orders of article
 * 500 variant 1 from different suppliers and branches, and then add the extra rows they need. Each
 * mapper is initialised with Db before use. Results are checked on the returned objects or by
 * reading columns back with Wert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Implementationen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// Order positions (ANB): delivery dates, size breakdowns, plan rows, open dispositions.
    /// </summary>
    public class AnbTests : DatenbankTest
    {
        /// <summary>
        /// Seeds order 100 (supplier 30, branch 10) and order 101 (supplier 31, branch 11) for
        /// article 500 variant 1. The rows below fix the quantities the tests trace.
        /// </summary>
        private void _Bestellung()
        {
            Sql("INSERT dbo.bkop (bkop_mandant, bkop_bestnr, bkop_key_lief, bkop_auftragsnr) VALUES (1, 100, 30, 'A-100'), (1, 101, 31, 'A-101')");
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_liefzeit, bpar_fs_eannr) VALUES (1, 100, 1, 500, 1, '2026-04-01', '4000'), (1, 101, 1, 500, 1, '2026-04-01', '4001')");
            // Order 100 size 1 has 10 ordered and 4 received, and size 2 has 5 ordered with all 5
            // received. Order 101 size 1 in branch 11 has 3 ordered and none received.
            Sql(@"INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_menge, bpag_eing_menge, bpag_ek, bpag_ek_brutto, bpag_vk_soll_brutto)
                  VALUES (1, 100, 1, 500, 1, 10, 1, 10, 4, 20, 25, 59.95), (1, 100, 1, 500, 1, 10, 2, 5, 5, 20, 25, 59.95), (1, 101, 1, 500, 1, 11, 1, 3, 0, 21, 26, 59.95)");
            // Size breakdown rows: S1 gives 2 and 1 pieces to order 100's two sizes, and S2 gives
            // 3 pieces to order 101.
            Sql("INSERT dbo.bafs (bafs_mandant, bafs_bestnr, bafs_lfd_nr, bafs_key_agru, bafs_key_aaus, bafs_pos_ref, bafs_fs_nr, bafs_fs_name, bafs_menge) VALUES (1, 100, 1, 500, 1, 1, 1, 'S1', 2), (1, 100, 1, 500, 1, 2, 1, 'S1', 1), (1, 101, 1, 500, 1, 1, 1, 'S2', 3)");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_gg) VALUES (1, 500, '4711', 3)");
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, 3, 1, '38'), (1, 3, 2, '39')");
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz, fili_land) VALUES (1, 10, 1, 'Mitte', 'D'), (1, 11, 2, 'Nord', 'A')");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 30, 7001, 'Schuh AG'), (1, 31, 7002, 'Leder KG')");
        }

        [Fact]
        public void AnbLieferterminMapper_setzt_Liefertermin_ohne_Uhrzeit_in_bpar_und_bpag()
        {
            _Bestellung();
            Sql("INSERT dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr) VALUES (2, 100, 1)");
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr) VALUES (2, 100, 1)");
            var mapper = new AnbLieferterminMapper();
            mapper.InitialisiereMapper(Db);

            // The new date carries a time of day that the update is expected to drop.
            mapper.AktualisiereLiefertermin(Server, new AnbAusgewaehltePosition { BestellNr = 100, LaufendeNr = 1 }, new DateTime(2026, 5, 8, 14, 30, 0));

            Assert.False(mapper.AktuelleFehlermeldungen.HatFehler());
            // Stored at midnight of the given day, as CONVERT style 120 shows.
            Assert.Equal("2026-05-08 00:00:00", Wert("SELECT CONVERT(VARCHAR(19), bpar_liefzeit, 120) FROM dbo.bpar WHERE bpar_bestnr = 100"));
            Assert.Equal(7, Convert.ToInt32(Wert("SELECT bpar_editor FROM dbo.bpar WHERE bpar_bestnr = 100")));
            Assert.Equal(2L, Convert.ToInt64(Wert("SELECT COUNT(*) FROM dbo.bpag WHERE bpag_liefzeit = @p0", new DateTime(2026, 5, 8))));
            Assert.Equal(DBNull.Value, Wert("SELECT bpag_liefzeit FROM dbo.bpag WHERE bpag_bestnr = 101"));
            Assert.Equal(DBNull.Value, Wert("SELECT bpar_liefzeit FROM dbo.bpar WHERE bpar_mandant = 2"));
        }

        [Fact]
        public void AnbGeprueftStatusAktualisierer_setzt_Pruefdatum_blockweise()
        {
            _Bestellung();
            var aktualisierer = new AnbGeprueftStatusAktualisierer { Block = 2 };
            aktualisierer.Initialisiere(new AbfragenAusfuehrer(Db));
            Func<int, byte, BpagParameter> bpag = (bestNr, fili) => new BpagParameter { BestNr = bestNr, LfdNr = 1, KeyAgru = 500, KeyAaus = 1, KeyFili = fili };

            // Order 100 branch 10 matches both its sizes, order 100 branch 11 matches nothing, and
            // order 101 branch 11 matches its one size. Together these give the 3 marked rows
            // expected with Block set to 2.
            aktualisierer.AktualisiereBlockweise(Server, new List<BpagParameter> { bpag(100, 10), bpag(100, 11), bpag(101, 11) });

            Assert.Equal(3L, Convert.ToInt64(Wert("SELECT COUNT(*) FROM dbo.bpag WHERE bpag_geprueft IS NOT NULL")));
        }

        [Fact]
        public void BafsMapper_liest_nach_Auftragsnummer_des_Lieferanten_und_ohne()
        {
            _Bestellung();
            Sql("INSERT dbo.bpla (bpla_mandant, bpla_bestnr, bpla_lfd_nr, bpla_key_agru, bpla_key_aaus, bpla_key_fili, bpla_pos_ref, bpla_auftragsnr_lieferant) VALUES (1, 100, 1, 500, 1, 10, 1, 'L-77')");
            var mapper = new BafsMapper();
            mapper.InitialisiereMapper(Db);

            var mitNummer = mapper.HoleAlleFuerAuftragsNrLieferant(Server, new List<Filterkriterium>(), "L-77");
            var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.ANZEIGEN, Operator.Gleich, "bafs_pos_ref", 2);

            Assert.Equal(new byte[] { 1, 2 }, mitNummer.Select(b => b.bafs_pos_ref).OrderBy(x => x));
            // An extra size filter narrows the same lookup to the size 2 row.
            Assert.Equal(2, mapper.HoleAlleFuerAuftragsNrLieferant(Server, filter, "L-77").Single().bafs_pos_ref);
            // A null filter is accepted, and an unknown supplier order number yields an empty
            // list.
            Assert.Empty(mapper.HoleAlleFuerAuftragsNrLieferant(Server, null, "L-78"));
            // Breakdown rows without a plan row: only order 101's S2 row with 3 pieces.
            var ohne = mapper.HoleAlleOhneAuftragsNrLieferant(Server, null).Single();
            Assert.Equal(101, ohne.bafs_bestnr);
            Assert.Equal(3m, ohne.bafs_menge);
        }

        [Fact]
        public void BplaMapper_speichert_liest_loescht_und_loescht_fuer_Bestellnummer_nur_ungenutzte_Zeilen()
        {
            _Bestellung();
            var mapper = new BplaMapper();
            mapper.InitialisiereMapper(Db);
            var plan = new Bpla { bpla_mandant = 1, bpla_bestnr = 100, bpla_lfd_nr = 1, bpla_key_agru = 500, bpla_key_aaus = 1, bpla_key_fili = 10, bpla_pos_ref = 1, bpla_auftragsnr_lieferant = "L-1" };
            // The first save inserts the row. The second save of the same key, now holding L-2,
            // must update that row rather than add another.
            mapper.Speichere(Server, plan);
            plan.bpla_auftragsnr_lieferant = "L-2";
            mapper.Speichere(Server, plan);
            // A plan row for size 9 without a supplier order number.
            mapper.Speichere(Server, new Bpla { bpla_mandant = 1, bpla_bestnr = 100, bpla_lfd_nr = 1, bpla_key_agru = 500, bpla_key_aaus = 1, bpla_key_fili = 10, bpla_pos_ref = 9 });

            Assert.Equal("L-2", mapper.HoleAlle(Server).Single(x => x.bpla_pos_ref == 1).bpla_auftragsnr_lieferant);
            // A plan row lacking order number, article and branch keys is rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Bpla { bpla_mandant = 1, bpla_lfd_nr = 1, bpla_key_aaus = 1 }));

            // Deleting for order 100 removes only the size 9 row, which has no supplier order
            // number. The row holding L-2 stays.
            Assert.False(mapper.LoescheFuer(Server, 100).HatFehler());
            Assert.Equal(1, mapper.HoleAlle(Server).Single().bpla_pos_ref);

            // Deleting by the full key of the remaining row leaves the table empty.
            mapper.Loesche(Server, plan);
            Assert.Empty(mapper.HoleAlle(Server));
        }

        [Fact]
        public void OffeneDisposMapper_gibt_offene_Positionen_des_Artikels_und_des_Lieferanten()
        {
            _Bestellung();
            // Order 101's received quantity becomes null, and the test expects that row still to
            // count as open.
            Sql("UPDATE dbo.bpag SET bpag_eing_menge = NULL WHERE bpag_bestnr = 101");
            var mapper = new OffeneDisposMapper();
            mapper.InitialisiereMapper(Db);

            // Order 100 size 2, with 5 of 5 received, is not returned. Order 100 size 1 and order
            // 101 are returned, sorted by order number.
            var artikel = mapper.HoleOffeneDispos(Server, 500, 1).OrderBy(d => d.bpag_bestnr).ToList();
            var lieferant = mapper.HoleOffeneDisposVonLieferant(Server, 31).Single();

            Assert.Equal(new[] { 100, 101 }, artikel.Select(d => d.bpag_bestnr));
            // Order 100 size 1 is joined to size 38, received quantity 4, breakdown S1, branch
            // number 1, the supplier's short name and order number A-100.
            Assert.Equal(("38", 4m, "S1", 1m, "Schuh AG", "A-100"), (artikel[0].grps_groesse, artikel[0].bpag_eing_menge.Value, artikel[0].bafs_fs_name, artikel[0].fili_fili.Value, artikel[0].lief_kurz, artikel[0].bkop_Auftragsnr));
            // Supplier 31 has only order 101, which is expected with branch Nord, bpar_fs_eannr
            // 4001 and breakdown quantity 3.
            Assert.Equal((101, "Nord", "4001", 3m), (lieferant.bpag_bestnr, lieferant.fili_kurz, lieferant.bpar_fs_eannr, lieferant.bafs_menge));
            // Variant 2 has no order rows, so the list is empty.
            Assert.Empty(mapper.HoleOffeneDispos(Server, 500, 2));
        }

        [Fact]
        public void KundeEinerDispoZuordnenMapper_gibt_offene_Mengen_ohne_Kundenzuordnung()
        {
            _Bestellung();
            // Customer assignments: 2 and 1 pieces on order 100 size 1 in branch 10, and 3 pieces
            // on order 101 size 1 in branch 11.
            Sql("INSERT dbo.diku (diku_mandant, diku_key_diku, diku_bestnr, diku_lfdnr, diku_key_agru, diku_key_aaus, diku_pos_ref, diku_key_fili, diku_menge) VALUES (1, 1, 100, 1, 500, 1, 1, 10, 2), (1, 2, 100, 1, 500, 1, 1, 10, 1), (1, 3, 101, 1, 500, 1, 1, 11, 3)");
            // Adds a second breakdown S2 with 1 piece to order 100 size 1, next to S1's 2 pieces.
            Sql("INSERT dbo.bafs (bafs_mandant, bafs_bestnr, bafs_lfd_nr, bafs_key_agru, bafs_key_aaus, bafs_pos_ref, bafs_fs_nr, bafs_fs_name, bafs_menge) VALUES (1, 100, 1, 500, 1, 1, 2, 'S2', 1)");
            var mapper = new KundeEinerDispoZuordnenMapper();
            mapper.InitialisiereMapper(Db);

            // Exactly one row is expected for variant 1. Order 101's line is not among the
            // results; it has 3 pieces ordered and 3 assigned to customers.
            var position = mapper.HoleOffeneDisposOhneKundenzuordnung(Server, 500, 1).Single();

            Assert.Equal("A-100", position.Auftragsnummer);
            Assert.Equal("38", position.Groesse);
            // The expected row has quantity 3 on order 100, size 38, in branch 10.
            Assert.Equal(3, position.Menge);
            Assert.Equal(10, position.KeyFili);
            // Variant 2 has no order rows, so nothing comes back.
            Assert.Empty(mapper.HoleOffeneDisposOhneKundenzuordnung(Server, 500, 2));
        }

        [Fact]
        public void KundeEinerDispoZuordnenAuswahlMapper_gibt_Kundenanteile_mit_Filialpreis_und_Preisoption()
        {
            _Bestellung();
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr) VALUES (1, 500, 1, 'L-1'), (1, 500, 2, 'L-2')");
            // Purchase rows for variant 1 size 1 start on two days, one of them far in the future.
            // A third row belongs to variant 2.
            Sql("INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab) VALUES (1, 500, 1, 1, '2026-01-01'), (1, 500, 1, 1, '2099-01-01'), (1, 500, 2, 1, '2026-01-01')");
            // Sale prices for variant 1 size 1: a branch 0 row with current price 49.95 and a
            // branch 10 row with 45.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_soll, arvk_vk_akt) VALUES (1, 500, 1, 0, 1, '2026-01-01', 59.95, 49.95), (1, 500, 1, 10, 1, '2026-01-01', 59.95, 45)");
            Sql("INSERT dbo.diku (diku_mandant, diku_key_diku, diku_bestnr, diku_lfdnr, diku_key_agru, diku_key_aaus, diku_pos_ref, diku_key_fili, diku_menge) VALUES (1, 1, 100, 1, 500, 1, 1, 10, 2), (1, 2, 101, 1, 500, 1, 1, 11, 3)");
            // Sets option 56 to '0' for mandant 1. InitialisiereArtikelpreisOptionen below
            // prepares the mapper to read it.
            Sql("INSERT dbo.opti (opti_mandant, opti_option, opti_wert) VALUES (1, 56, '0')");
            var mapper = new KundeEinerDispoZuordnenAuswahlMapper();
            mapper.InitialisiereMapper(Db);
            mapper.InitialisiereArtikelpreisOptionen(Db);

            // Asks for assignment 1 only, which is order 100 size 1 in branch 10 with 2 pieces.
            var auswahl = mapper.HoleAuswahlenFuer(Server, new List<int> { 1 }).Single();

            // Branch number 1 and manufacturer number 7001 are the display numbers from fili and
            // lief, not the keys 10 and 30.
            Assert.Equal((1, 100, 1, 7001, "Schuh AG", 2), (auswahl.KeyDiku, auswahl.BestellNr, auswahl.FilialNr, auswahl.HerstellerNr, auswahl.Hersteller, auswahl.Menge));
            // The gross purchase price 25 is the order's bpag_ek_brutto. The current sale price 45
            // is the branch 10 row rather than the branch 0 price of 49.95.
            Assert.Equal(("4711", "38", 25m, 45m), (auswahl.Artikelnummer, auswahl.Groesse, auswahl.EkBrutto, auswahl.VkAktBrutto));
            // Expected to be false while option 56 is '0'.
            Assert.False(auswahl.KannDieserPreisReduziertWerden);
            // An empty key list yields an empty result.
            Assert.Empty(mapper.HoleAuswahlenFuer(Server, new List<int>()));
        }
    }
}
