/*
 * Integration tests for the NOS mappers. Each of the first three saves a row, saves the same
 * object again after changing it to check that the existing row is updated rather than a second
 * one added, reads the list back with joined supplier and branch texts, and deletes. The last test
 * seeds stock (abes), an open order (bpar/bpag), prices (arek/arvk) and sales (bkor), then checks
 * which articles NosmArtikelauswahlMapper proposes and the figures attached to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElvoNex.Datenzugriff.Artikelverwaltung.Mapper.NOSM;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class NosTests : DatenbankTest
    {
        /// <summary>
        /// Has a time part, so the nosl read-back checks that the full timestamp survives.
        /// </summary>
        private static readonly DateTime Datum = new DateTime(2026, 2, 3, 8, 15, 0);

        private void _Lieferant(int key, string kurz) => Sql("INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz, lief_ilnummer) VALUES (1, @p0, @p0, @p1, '4000001000005')", key, kurz);

        [Fact]
        public void NoseMapper_speichert_aendert_liest_mit_Lieferant_und_Filiale_und_loescht()
        {
            _Lieferant(5, "Schuhfix");
            Sql("INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_kurz) VALUES (1, 3, 'Lager Nord')");
            var mapper = new NoseMapper();
            mapper.InitialisiereMapper(Db);
            var einstellung = new Nose { nose_mandant = 1, nose_key_lief = 5, nose_aktiv = true, nose_start_datum = Datum, nose_mindestauftragswert = 150m, nose_beig = "Fax", nose_editdat = Datum, nose_anlagedatum = Datum, nose_dienstag = true, nose_key_fili_lieferort = 3 };
            // The first save inserts. After the minimum order value and end date change, the
            // second save must update that row, as HoleAlle().Single() below shows.
            mapper.Speichere(Server, einstellung);
            einstellung.nose_mindestauftragswert = 200m;
            einstellung.nose_end_datum = Datum.AddDays(30);
            mapper.Speichere(Server, einstellung);

            var gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal(200m, gelesen.nose_mindestauftragswert);
            Assert.Equal(Datum.AddDays(30), gelesen.nose_end_datum);
            Assert.True(gelesen.nose_dienstag);
            Assert.Equal(3, gelesen.nose_key_fili_lieferort);
            // lief_kurz and lief_ilnummer come from supplier 5. fili_lieferort_kurz comes from the
            // branch named by nose_key_fili_lieferort 3.
            Assert.Equal("Schuhfix", gelesen.lief_kurz);
            Assert.Equal("4000001000005", gelesen.lief_ilnummer);
            Assert.Equal("Lager Nord", gelesen.fili_lieferort_kurz);

            // Delete removes the row itself, so the count on dbo.nose drops to zero.
            mapper.Loesche(Server, gelesen);
            Assert.Equal(0, Wert("SELECT COUNT(*) FROM dbo.nose"));
        }

        [Fact]
        public void NoslMapper_speichert_aendert_liest_und_loescht_und_prueft_die_Variante()
        {
            var mapper = new NoslMapper();
            mapper.InitialisiereMapper(Db);
            var sperre = new Nosl { nosl_mandant = 1, nosl_key_agru = 100, nosl_key_aaus = 2, nosl_key_lief = 5, nosl_editor = 7, nosl_editdat = Datum };
            mapper.Speichere(Server, sperre);
            // Same article and variant but supplier 6, which yields a second row, so nosl_key_lief
            // is part of what tells locks apart.
            mapper.Speichere(Server, new Nosl { nosl_mandant = 1, nosl_key_agru = 100, nosl_key_aaus = 2, nosl_key_lief = 6, nosl_editdat = Datum });
            sperre.nosl_ohne_startvorgang = true;
            mapper.Speichere(Server, sperre);

            var gelesen = mapper.HoleAlle(Server).OrderBy(x => x.nosl_key_lief).ToList();
            // Ordered by supplier, only the re-saved lock of supplier 5 has nosl_ohne_startvorgang
            // set, and there are still two rows, so the third save updated.
            Assert.Equal(new[] { true, false }, gelesen.Select(x => x.nosl_ohne_startvorgang));
            Assert.Equal(Datum, gelesen[0].nosl_editdat);

            mapper.Loesche(Server, gelesen[0]);
            Assert.Equal(6, mapper.HoleAlle(Server).Single().nosl_key_lief);
            // A lock without nosl_key_aaus is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Nosl { nosl_mandant = 1, nosl_key_agru = 100, nosl_key_lief = 7 }));
        }

        [Fact]
        public void NosmMapper_speichert_aendert_liest_mit_Lieferant_und_loescht()
        {
            _Lieferant(5, "Schuhfix");
            var mapper = new NosmMapper();
            mapper.InitialisiereMapper(Db);
            var einstellung = new Nosm { nosm_mandant = 1, nosm_key_lief = 5, nosm_aktiv = true, nosm_bestand_tage_bis_lieferung = 10, nosm_editdat = Datum, nosm_anlagedatum = Datum };
            mapper.Speichere(Server, einstellung);
            // Supplier 9 has no lief row.
            mapper.Speichere(Server, new Nosm { nosm_mandant = 1, nosm_key_lief = 9, nosm_editdat = Datum, nosm_anlagedatum = Datum });
            einstellung.nosm_bestand_tage_lieferverzug = 4;
            einstellung.nosm_dispo_ist_bestand = true;
            mapper.Speichere(Server, einstellung);

            // The list joins the supplier, so the setting of supplier 9 without a lief row is left out.
            var gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal((short)10, gelesen.nosm_bestand_tage_bis_lieferung);
            Assert.Equal((short)4, gelesen.nosm_bestand_tage_lieferverzug);
            Assert.True(gelesen.nosm_dispo_ist_bestand);
            Assert.Equal("Schuhfix", gelesen.lief_kurz);

            mapper.Loesche(Server, gelesen);
            // Only the setting of supplier 9 remains after the one for supplier 5 is deleted.
            Assert.Equal(9, Wert("SELECT nosm_key_lief FROM dbo.nosm"));
        }

        [Fact]
        public void NosmArtikelauswahlMapper_holt_Artikel_unter_Mindestbestand_mit_Dispos_und_Umsaetzen()
        {
            DateTime heute = DateTime.Today;
            _Lieferant(5, "Schuhfix");
            _Lieferant(6, "Bevorzugt");
            // Both articles name supplier 5, whose active nosm row drives the selection, and
            // supplier 6, which is read back as BevorzugterLieferant.
            Sql("INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_key_lief, agru_key_lief_bevorzugt) VALUES (1, 100, 'A-100', 5, 6), (1, 200, 'A-200', 5, 6)");
            Sql("INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_kurz) VALUES (1, 2, 'Mitte')");
            // Two size positions of article 100 under the minimum, article 200 above it.
            Sql(@"INSERT INTO dbo.abes (abes_mandant, abes_key_agru, abes_key_aaus, abes_key_fili, abes_pos_ref, abes_min_best, abes_max_best, abes_m_bestand, abes_m_dispo, abes_m_eingang, abes_m_bestellt, abes_m_transfer, abes_m_leihgabe)
                  VALUES (1, 100, 1, 2, 1, 3, 10, 1, 2, 0, 0, 0, 0), (1, 100, 1, 2, 2, 2, 6, 0, 0, 0, 0, 0, 0), (1, 200, 1, 2, 1, 3, 10, 8, 0, 0, 0, 0, 0)");
            // Active setting for supplier 5 with 10 days until delivery and 5 days of delay.
            Sql("INSERT INTO dbo.nosm (nosm_mandant, nosm_key_lief, nosm_aktiv, nosm_auswahl_ist_bestand, nosm_dispo_ist_bestand, nosm_bestand_tage_bis_lieferung, nosm_bestand_tage_lieferverzug, nosm_vpe_aufrunden, nosm_sortiment_aufrunden, nosm_pro_filiale_ein_auftrag, nosm_editor, nosm_editdat, nosm_anlagedatum) VALUES (1, 5, 1, 0, 1, 10, 5, 0, 0, 0, 7, @p0, @p0)", Datum);
            Sql("INSERT INTO dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus) VALUES (1, 77, 1, 100, 1)");
            // Order position for pos_ref 1 at branch 2: 4 ordered and 1 received leave 3 open, due
            // in three days.
            Sql("INSERT INTO dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_eing_menge, bpag_liefzeit, bpag_statusWE) VALUES (1, 77, 1, 100, 1, 1, 2, 4, 1, @p0, 0)", heute.AddDays(3));
            // The purchase price from last year is in force and the one starting in five days is
            // not yet, so arek_netto reads 20.
            Sql("INSERT INTO dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab, arek_netto, arek_brutto) VALUES (1, 100, 1, 1, @p0, 20, 23.8), (1, 100, 1, 1, @p1, 30, 35.7)", heute.AddYears(-1), heute.AddDays(5));
            Sql("INSERT INTO dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt) VALUES (1, 100, 1, 0, 1, @p0, 59.95)", heute.AddYears(-1));
            // Sales this year, last year, two years ago and three years ago.
            foreach (var (budat, menge) in new[] { (heute, -2), (new DateTime(heute.Year - 1, 6, 1), -3), (new DateTime(heute.Year - 2, 6, 1), -4), (new DateTime(heute.Year - 3, 6, 1), -9) })
                Sql("INSERT INTO dbo.bkor (bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_key_fili, bkor_bestandsart, bkor_buchart, bkor_budat, bkor_menge) VALUES (1, 100, 1, 2, 'B', 9, @p0, @p1)", budat, menge);

            var mapper = new NosmArtikelauswahlMapper();
            mapper.InitialisiereMapper(Db);
            var spalten = new ObservableCollection<Ferg>(new short[] { 10, 11, 12, 13, 14, 15, 16, 17, 18 }.Select(x => new Ferg { ferg_listenreferenz = x }));
            var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.Gleich, Operator.Gleich, "abes_key_fili", 2);
            var auswahl = mapper.HoleArtikelAuswahl(Server, filter, new List<int> { 100, 200 }, spalten, false, new ArtikellistenDefinitionen());

            // Article 200 has stock 8 above its minimum of 3 and is not proposed.
            var artikel = auswahl.Single();
            Assert.Equal(100, artikel.abes_key_agru);
            // Both positions of article 100 appear in pos_ref order, including position 2 with no
            // stock.
            Assert.Equal(new byte[] { 1, 2 }, artikel.Buchungsmengen.Select(x => x.PosRef));
            // Stock 1 plus the open order quantity 3 due within the delivery window.
            Assert.Equal(new[] { 4, 0 }, artikel.Buchungsmengen.Select(x => x.Bestand));
            Assert.Equal(4, artikel.SummeBestand);
            // Minimums of the two positions: 3 + 2 = 5.
            Assert.Equal(5, artikel.SummeMindestbestand);
            Assert.Equal(20m, artikel.Buchungsmengen[0].arek_netto);
            // The arvk price is stored for branch 0 and still shows for branch 2.
            Assert.Equal(59.95m, artikel.Buchungsmengen[0].arvk_vk_akt);
            Assert.Equal(("A-100", "Schuhfix", "Bevorzugt", "Mitte"), (artikel.agru_anr, artikel.lief_kurz, artikel.BevorzugterLieferant, artikel.fili_kurz));
            // Sales come back as positive counts per year. The -9 from three years ago falls in
            // none of them.
            Assert.Equal(new int?[] { 2, 3, 4 }, new[] { artikel.UmsatzAj, artikel.UmsatzVj, artikel.UmsatzVVj });
            Assert.Equal(heute, artikel.LetzterVerkauf);
            // The next delivery date is the liefzeit of the open bpag row.
            Assert.Equal(heute.AddDays(3), artikel.NaechsterLiefertermin);
        }
    }
}
