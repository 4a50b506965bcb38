/*
 * Tests the invoice-control mappers on the database of DatenbankTest. A test seeds rows with Sql
 * and positional @p parameters, binds a mapper by InitialisiereMapper(Db) and checks what it reads
 * or changes for Server. The insert helpers fix most keys, so every position lands on invoice 10/1
 * and every assignment on goods-in 50, and the expected figures follow from those fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class EingangsrechnungTests : DatenbankTest
    {
        private static readonly DateTime Datum = new DateTime(2026, 2, 1);

        /// <summary>
        /// Supplier 9 "Alpha" has lief_rechkontrol_aktiv 1 and supplier 8 "Beta" has 0; articles
        /// 100 to 102 name 9 as supplier and 8 as manufacturer.
        /// </summary>
        private void _Stammdaten()
        {
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_kurz, lief_rechkontrol_aktiv) VALUES (1, 9, 'Alpha', 1), (1, 8, 'Beta', 0)");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_key_lief, agru_key_herst) VALUES (1, 100, 'A-100', 9, 8), (1, 101, 'A-101', 9, 8), (1, 102, 'A-102', 9, 8)");
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 3, 12, 'Mitte')");
            Sql("INSERT dbo.wkop (wkop_mandant, wkop_key_wkop, wkop_key_lief, wkop_lieferschein_lief, wkop_Eingangsdatum) VALUES (1, 50, 9, 'LS-1', @p0)", Datum);
        }

        private void _Ivok(int ivod, short ivok, int lief, string nummer, byte status)
        {
            Sql("INSERT dbo.ivok (ivok_mandant, ivok_key_ivod, ivok_key_ivok, ivok_key_lief, ivok_erledigt, ivok_status, ivok_rechnungsnr_lief, ivok_rechnungsdatum, ivok_ek_brutto, ivok_ek_netto, "
                + "ivok_betrag_mwst_halb, ivok_betrag_mwst_voll, ivok_umsatz_netto_mwst_voll, ivok_umsatz_netto_mwst_halb, ivok_umsatz_netto_mwst_ohne, ivok_editdat) "
                + "VALUES (1, @p0, @p1, @p2, 1, @p3, @p4, @p5, 100, 80, 5, 10, 50, 30, 20, @p5)", ivod, ivok, lief, status, nummer, Datum);
        }

        /// <summary>
        /// Positions always belong to invoice 10/1 and variant 1, so other heads get none.
        /// </summary>
        private void _Ivop(short ivop, int agru, byte posRef, int menge, byte status)
        {
            Sql("INSERT dbo.ivop (ivop_mandant, ivop_key_ivod, ivop_key_ivok, ivop_key_ivop, ivop_key_agru, ivop_key_aaus, ivop_pos_ref, ivop_menge, ivop_status) VALUES (1, 10, 1, @p0, @p1, 1, @p2, @p3, @p4)", ivop, agru, posRef, menge, status);
        }

        /// <summary>
        /// Each assignment has a unit net price of 1.5 and a bonus of 0.1.
        /// </summary>
        private void _Wezi(int wezi, short ivop, int wpag, int menge)
        {
            Sql("INSERT dbo.wezi (wezi_mandant, wezi_key_wezi, wezi_key_ivod, wezi_key_ivok, wezi_key_ivop, wezi_key_wkop, wezi_key_wpar, wezi_key_wpag, wezi_menge, wezi_ek_netto, wezi_anreizpraemie_betrag) "
                + "VALUES (1, @p0, 10, 1, @p1, 50, 1, @p2, @p3, 1.5, 0.1)", wezi, ivop, wpag, menge);
        }

        private void _Wpag(short wpar, int agru, int wpag, byte posRef, int menge)
        {
            Sql("INSERT dbo.wpar (wpar_mandant, wpar_key_wkop, wpar_key_wpar, wpar_key_agru, wpar_key_aaus) SELECT 1, 50, @p0, @p1, 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.wpar WHERE wpar_key_wpar = @p0)", wpar, agru);
            Sql("INSERT dbo.wpag (wpag_mandant, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag, wpag_key_fili, wpag_pos_ref, wpag_menge, wpag_ek_brutto_anlage, wpag_ek_netto_anlage, wpag_key_akez, wpag_bestnr, wpag_lfd_nr) "
                + "VALUES (1, 50, @p0, @p1, 3, @p2, @p3, 20, 16, 4, 700, 1)", wpar, wpag, posRef, menge);
        }

        /// <summary>
        /// Variant 1 of article 100: a purchase price from Datum, a sales price of branch 0 from
        /// the next day and a later one of branch 3.
        /// </summary>
        private void _Preise()
        {
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus) VALUES (1, 100, 1)");
            Sql("INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab) VALUES (1, 100, 1, 1, @p0)", Datum);
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt) VALUES (1, 100, 1, 0, 1, @p0, 59.9), (1, 100, 1, 3, 1, @p1, 49.9)", Datum.AddDays(1), Datum.AddDays(2));
        }

        [Fact]
        public void InvRechnungskopfMapper_liest_Koepfe_mit_Wareneingangssummen_nach_wechselndem_Filter()
        {
            _Stammdaten();
            _Ivok(10, 1, 9, "R-2", 3);
            _Ivok(10, 2, 9, "R-1", 3);
            _Ivok(11, 1, 8, "R-3", 3);
            _Ivop(1, 100, 1, 2, 0);
            _Ivop(2, 100, 2, 3, 0);
            _Wezi(1, 1, 1, 3);
            _Wezi(2, 2, 2, 2);
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr) VALUES (1, 100, 1, 'L-1'), (1, 100, 2, 'L-2')");
            var mapper = new InvRechnungskopfMapper();
            mapper.InitialisiereMapper(Db);

            // R-3, the head of supplier 8 with lief_rechkontrol_aktiv 0, is not expected, and R-1
            // comes first although its ivok key is 2.
            var alle = mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "ivok_erledigt", Operator = Operator.Gleich, Wert = 1 } });
            Assert.Equal(new[] { "R-1", "R-2" }, alle.Select(x => x.Rechnungsnummer));

            InvRechnungskopf kopf = mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "agru_anr", Operator = Operator.Gleich, Wert = "A-100" } }).Single();
            // Head 10/1 holds both assignments, 3 + 2 = 5 units, and the amounts agree: 5 × 1.5 =
            // 7.5, 5 × 1.6 = 8, VAT 5 + 10 = 15 and discount 100 − 80 = 20.
            Assert.Equal(new object[] { (short)1, 5, 7.5m, 8m, 15m, 100m, "Alpha", 20m, (Rechnungsstatus)3 },
                new object[] { kopf.IvokKeyIvok, kopf.Wareneingangsmenge, kopf.WareneingangsBetrag, kopf.EkNettoWeMitAnreizpraemie, kopf.MwstBetrag, kopf.RechnungsBetrag, kopf.Lieferant, kopf.Rabatt, kopf.Rechnungsstatus });
            // The positions use variant 1, whose aaus_lianr is L-1, so L-1 finds head 10/1 and L-2
            // finds nothing.
            Assert.Equal("R-2", mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "aaus_lianr", Operator = Operator.Gleich, Wert = "L-1" } }).Single().Rechnungsnummer);
            Assert.Empty(mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "aaus_lianr", Operator = Operator.Gleich, Wert = "L-2" } }));
        }

        [Fact]
        public void SetzeAufErledigt_und_SetzeZurueck_setzen_Status_und_Wareneingaenge_der_Rechnung()
        {
            _Ivok(10, 1, 9, "R-1", 3);
            _Ivok(11, 1, 9, "R-2", 8);
            Sql("UPDATE dbo.ivok SET ivok_erledigt = 0");
            _Ivop(1, 100, 1, 2, 2);
            _Ivop(2, 100, 2, 3, 7);
            _Wezi(1, 1, 1, 2);
            _Wezi(2, 2, 2, 3);
            Sql("INSERT dbo.ivop (ivop_mandant, ivop_key_ivod, ivop_key_ivok, ivop_key_ivop, ivop_status) VALUES (2, 10, 1, 2, 0)");
            var mapper = new InvRechnungskopfMapper();
            mapper.InitialisiereMapper(Db);

            Assert.False(mapper.SetzeAufErledigt(Server, 10, 1).HatFehler());
            Assert.False(mapper.SetzeAufErledigt(Server, 11, 1).HatFehler());
            // Head 10 ends with status 0 and head 11 keeps 8, and the position statuses, 2 and 7
            // before, both read 0.
            Assert.Equal("10:1:0 11:1:8", _Koepfe());
            Assert.Equal((short)2, Wert("SELECT wezi_key_ivop FROM dbo.wezi"));
            Assert.Equal(0, Wert("SELECT MAX(ivop_status) FROM dbo.ivop"));

            // An empty filter is refused and changes no head; filtering on invoice 11 clears only
            // that head's done flag.
            Assert.True(mapper.SetzeZurueck(Server, new List<Filterkriterium>()).HatFehler());
            Assert.Equal("10:1:0 11:1:8", _Koepfe());
            Assert.False(mapper.SetzeZurueck(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "ivok_key_ivod", Operator = Operator.Gleich, Wert = 11 } }).HatFehler());
            Assert.Equal("10:1:0 11:0:8", _Koepfe());
        }

        private string _Koepfe()
        {
            // Each head becomes "ivod:erledigt:status", and group_concat joins them with spaces,
            // as in "10:1:0 11:1:8".
            return (string)Wert("SELECT group_concat(x, ' ') FROM (SELECT CAST(ivok_key_ivod AS varchar(5)) + ':' + CAST(ivok_erledigt AS varchar(1)) + ':' + CAST(ivok_status AS varchar(3)) AS x FROM dbo.ivok ORDER BY ivok_key_ivod) t");
        }

        [Fact]
        public void InvWareneingangMapper_liest_offene_Wareneingaenge_mit_ihren_Groessen()
        {
            _Stammdaten();
            Sql("INSERT dbo.bkop (bkop_mandant, bkop_bestnr, bkop_auftragsnr) VALUES (1, 700, 'A-7')");
            Sql("INSERT dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_pos_ref, bpag_menge) VALUES (1, 700, 1, 100, 1, 3, 1, 6)");
            // Article 100 gets sizes 1 and 2 with 2 and 3 units; articles 101 and 102 get one size
            // each, with 1 and 2 units.
            _Wpag(1, 100, 1, 1, 2);
            _Wpag(1, 100, 2, 2, 3);
            _Wpag(2, 101, 3, 1, 1);
            _Wpag(3, 102, 4, 1, 2);
            _Ivop(1, 100, 1, 2, 0);
            _Ivop(2, 100, 2, 3, 0);
            _Ivop(3, 101, 1, 1, 0);
            _Wezi(1, 2, 2, 1);
            _Wezi(2, 3, 3, 1);
            _Preise();
            var mapper = new InvWareneingangMapper();
            mapper.InitialisiereMapper(Db);

            // One goods-in is expected: the single unit of article 101 is assigned by wezi 2, and
            // no position names article 102.
            InvWareneingang eingang = mapper.HoleAlle(Server).Single();

            // Hersteller Beta follows agru_key_herst 8, A-7 follows order 700 via wpag_bestnr, and
            // Offen 4 = 2 of size 1 + (3 − 1) of size 2.
            Assert.Equal(new object[] { 100, "Alpha", "Beta", "Mitte", 3, "LS-1", "A-7", 4 },
                new object[] { eingang.KeyAgru, eingang.Lieferant, eingang.Hersteller, eingang.Filiale, eingang.KeyFili, eingang.Lieferscheinnummer, eingang.EigeneAuftragsnummer, eingang.Offen });
            // Per size the string holds pos_ref, open units, wpag quantity, the bpag quantity of
            // that pos_ref (6 or none) and discount 20 = (20 − 16) / 20 in percent.
            Assert.Equal(new[] { "1:2:2:6:20", "2:2:3:0:20" }, eingang.Groessen.Select(g => $"{g.PosRef}:{g.Offen}:{g.WeMenge}:{g.GesamtDispo}:{g.RabatteWe:0}"));
            // The expected price is the 59.9 of branch 0, not the 49.9 of branch 3, which starts a
            // day later.
            Assert.Equal(59.9m, eingang.Groessen.First().VkAkt);
        }

        [Fact]
        public void HoleRechnungsMitWareneingangspositionen_gruppiert_Rechnungspositionen_und_Wareneingaenge()
        {
            _Stammdaten();
            _Ivok(10, 1, 9, "R-1", 3);
            _Ivok(11, 1, 9, "R-2", 3);
            _Ivop(1, 100, 1, 2, 2);
            _Ivop(2, 100, 2, 3, 4);
            _Ivop(3, 101, 1, 1, 2);
            _Wpag(1, 100, 1, 1, 2);
            _Wpag(1, 100, 2, 2, 3);
            _Wezi(1, 1, 1, 2);
            _Wezi(2, 2, 2, 1);
            _Preise();
            var mapper = new InvZuordnungMapper();
            mapper.InitialisiereMapper(Db);

            mapper.HoleRechnungsMitWareneingangspositionen(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "ivok_key_ivod", Operator = Operator.Gleich, Wert = 10 } });

            InvPositionenUndWareneingang ergebnis = mapper.Ergebnis;
            // The positions of article 100 form one entry with two sizes and 5 invoiced − 3
            // assigned = 2 open units; article 101 has one size with one open unit.
            Assert.Equal(new[] { "A-100:2:2:UnvollstaendigeWareneingaenge", "A-101:1:1:2" }, ergebnis.Rechnungspositionen.Select(p => $"{p.ArtikelNr}:{p.Groessen.Count}:{p.Offen}:{p.PositionsStatus}"));
            InvWareneingang eingang = ergebnis.Wareneingang.Single();
            // Offen 2 are the unassigned units of size 2, 3 − 1; the WeMenge values below match
            // the wezi quantities 2 and 1.
            Assert.Equal(new object[] { 100, 50, "Mitte", "Alpha", "Alpha", 2, 2 },
                new object[] { eingang.KeyAgru, eingang.KeyWkop, eingang.Filiale, eingang.Lieferant, eingang.Hersteller, eingang.Groessen.Count, eingang.Offen });
            Assert.Equal(new[] { 2, 1 }, eingang.Groessen.Select(g => g.WeMenge));
            Assert.Equal(59.9m, ergebnis.Rechnungspositionen[0].Groessen.First().VkAkt);
        }
    }
}
