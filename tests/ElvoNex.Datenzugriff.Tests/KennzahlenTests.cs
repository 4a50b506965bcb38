/*
 * Integration tests that seed bkor bookings, fili branches and akti/akpo promotions with raw SQL,
 * then check the key figures the Kennzahlen mappers read back. Each test creates its mapper and
 * calls InitialisiereMapper with Db before it passes Server to any fetch. The two period tests
 * share the booking set from _ZeitraumMitBuchungen, so grouping by day and by month is compared on
 * the same data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class KennzahlenTests : DatenbankTest
    {
        /// <summary>
        /// Writes one bkor row for mandant 1 and key_agru 100, so every booking lands on the same
        /// article. keyAaus and bestandsart default to 1 and "B", which lets the period tests add
        /// rows that differ in only one of them.
        /// </summary>
        private void _Buchung(int keyFili, int buchart, DateTime budat, decimal menge, decimal ekNetto = 0, decimal vkIstNetto = 0, byte keyAaus = 1, string bestandsart = "B")
        {
            Sql(@"INSERT INTO dbo.bkor (bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_key_fili, bkor_bestandsart, bkor_buchart, bkor_budat, bkor_menge, bkor_ek_netto, bkor_vk_ist_netto)
                  VALUES (1, 100, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", keyAaus, keyFili, bestandsart, buchart, budat, menge, ekNetto, vkIstNetto);
        }

        /// <summary>
        /// Each pair becomes one Gleich/Gleich criterion. No pairs give an empty list, and the
        /// Bestand query answers that with no rows.
        /// </summary>
        private static List<Filterkriterium> _Filter(params (string feld, object wert)[] bedingungen)
        {
            return bedingungen.Select(x => Filterkriterium.FilterkriteriumFuer(Filtertyp.Gleich, Operator.Gleich, x.feld, x.wert)).ToList();
        }

        [Fact]
        public void KennzahlenWerteBkorMapper_holt_jede_Kennzahl_der_Statementfabrik()
        {
            DateTime heute = DateTime.Today;
            Sql("INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_onlinefiliale) VALUES (1, 1, 0), (1, 9, 1)");
            _Buchung(1, 4, heute.AddDays(-10), 4, ekNetto: 2);
            _Buchung(1, 9, heute.AddDays(-2), -3, ekNetto: 2, vkIstNetto: 10);
            _Buchung(1, 4, heute.AddYears(-2), 2, ekNetto: 5);
            _Buchung(1, 12, heute.AddDays(-40), -1, ekNetto: 5);
            _Buchung(9, 9, heute.AddDays(-5), -4);
            _Buchung(9, 16, heute.AddDays(-1), 1);
            var mapper = new KennzahlenWerteBkorMapper();
            mapper.InitialisiereMapper(Db);
            // Single makes each figure fail unless exactly one row comes back for the filter.
            KennzahlenWerteBkor Hole(BkorWerte wert, params (string, object)[] filter) => mapper.HoleKennzahlenBkor(Server, _Filter(filter), wert).Single();

            var bestand = Hole(BkorWerte.Bestand, ("bkor_key_fili", 1));
            // Stock of branch 1 is 4 - 3 + 2 - 1 = 2. EkNetto is the quantity-weighted sum 4*2 -
            // 3*2 + 2*5 - 1*5 = 7.
            Assert.Equal((BkorWerte.Bestand, 2m, 7m), (bestand.Bestandsart, bestand.Menge, bestand.EkNetto));
            Assert.Equal(3m, Hole(BkorWerte.Umsatz, ("bkor_key_fili", 1), ("bkor_buchart", 9)).Menge);
            var letztesJahr = Hole(BkorWerte.UmsatzImLetztenJahr, ("bkor_key_fili", 1));
            // VkIstNetto 30 matches the 3 pieces sold at a net price of 10.
            Assert.Equal((3m, 30m), (letztesJahr.EkNetto, letztesJahr.VkIstNetto));
            // (10 days + 1) * 4 * 2 for the receipt, 2 * -3 * 2 for the sale, 40 * -1 * 5 for the difference.
            Assert.Equal(-124m, Hole(BkorWerte.BestandWertEkLetztesJahr, ("bkor_key_fili", 1)).BtEkWert);
            // 3650 equals 2 * 5 * 365 for the receipt booked two years ago.
            Assert.Equal(3650m, Hole(BkorWerte.BestandWertEkVorDemLetztenJahr, ("bkor_key_fili", 1)).BtEkWert);
            Assert.Equal(heute.AddDays(-2), Hole(BkorWerte.LetzterVerkauf, ("bkor_key_fili", 1), ("bkor_buchart", 9)).LetztesVerkaufsdatum);
            // There is no branch filter here, and only the difference booking has buchart 12, so
            // its date comes back.
            Assert.Equal(heute.AddDays(-40), Hole(BkorWerte.InventurDifferenz, ("bkor_buchart", 12)).LetztesBestelldatum);
            // Buchart 9 totals -4, which is the sale of branch 9 alone; the -3 of branch 1, which
            // is not an online branch, is not counted. Ordering by Buchart keeps the comparison
            // stable.
            var quote = mapper.HoleKennzahlenBkor(Server, _Filter(("bkor_key_agru", 100)), BkorWerte.Retourenquote).OrderBy(x => x.Buchart).ToList();
            Assert.Equal(new[] { (9, -4m), (16, 1m) }, quote.Select(x => ((int)x.Buchart, x.VerkaufBzwRetourenMenge)));

            Assert.Empty(mapper.HoleKennzahlenBkor(Server, new List<Filterkriterium>(), BkorWerte.Bestand));
        }

        [Fact]
        public void KennzahlenWertePromotionMapper_holt_laufende_und_letzte_Promotion()
        {
            DateTime heute = DateTime.Today;
            // Promotions 1 and 2 belong to article 100 through akpo. Promotion 3 also covers today
            // but belongs to article 200.
            Sql("INSERT INTO dbo.akti (akti_mandant, akti_aktion, akti_ab, akti_bis) VALUES (1, 1, @p0, @p1), (1, 2, @p2, @p3), (1, 3, @p0, @p4)",
                heute.AddDays(-1), heute.AddDays(10), heute.AddDays(20), heute.AddDays(30), heute.AddDays(60));
            Sql("INSERT INTO dbo.akpo (akpo_mandant, akpo_aktion, akpo_key_agru) VALUES (1, 1, 100), (1, 2, 100), (1, 3, 200)");
            var mapper = new KennzahlenWertePromotionMapper();
            mapper.InitialisiereMapper(Db);

            var promotionen = mapper.HoleKennzahlenPromotion(Server, 100).Select(x => x.LetztePromotion).OrderBy(x => x);
            // One row per promotion of article 100, each carrying its end date; promotion 3 does
            // not appear.
            Assert.Equal(new DateTime?[] { heute.AddDays(10), heute.AddDays(30) }, promotionen);
        }

        /// <summary>
        /// Two bookings fall on 2 March at different times, and there are a return at branch 2 and
        /// sales in April and on 1 May. Three more rows must be ignored: one for aaus 2, one for
        /// bestandsart K and one with zero quantity.
        /// </summary>
        private KennzahlenWerteZeitraumMapper _ZeitraumMitBuchungen()
        {
            _Buchung(1, 4, new DateTime(2026, 3, 2, 9, 0, 0), 5);
            _Buchung(1, 9, new DateTime(2026, 3, 2, 16, 0, 0), -2);
            _Buchung(2, 16, new DateTime(2026, 3, 10), -1);
            _Buchung(1, 9, new DateTime(2026, 4, 1), -3);
            _Buchung(1, 9, new DateTime(2026, 5, 1), -7);
            _Buchung(1, 9, new DateTime(2026, 3, 3), -7, keyAaus: 2);
            _Buchung(1, 9, new DateTime(2026, 3, 4), -7, bestandsart: "K");
            _Buchung(1, 4, new DateTime(2026, 3, 5), 0);
            var mapper = new KennzahlenWerteZeitraumMapper();
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        [Fact]
        public void KennzahlenWerteZeitraumMapper_holt_Werte_je_Tag_mit_Woche()
        {
            var werte = _ZeitraumMitBuchungen().HoleKennzahlWerteFuerTageOderWochen(Server, 100, new DateTime(2026, 3, 1), new DateTime(2026, 5, 1));

            // Both 2 March bookings merge into one day with Vk 2 and We 5. The buchart 16 row of
            // branch 2 gives Vk 1 on 10 March. The 1 May sale on the end date and the rows of 3, 4
            // and 5 March are absent.
            Assert.Equal(new[] { (3, 2, 10, 2, 5), (3, 10, 11, 1, 0), (4, 1, 14, 3, 0) },
                werte.OrderBy(x => x.Monat).ThenBy(x => x.Tag).Select(x => (x.Monat, x.Tag, x.Woche, x.Vk, x.We)));
            Assert.All(werte, x => Assert.Equal(2026, x.Jahr));
        }

        [Fact]
        public void KennzahlenWerteZeitraumMapper_holt_Werte_je_Monat()
        {
            var werte = _ZeitraumMitBuchungen().HoleKennzahlWerteFuerMonate(Server, 100, new DateTime(2026, 3, 1), new DateTime(2026, 5, 1));

            // Month rows carry Tag 0. March sums 2 + 1 = 3 sold and 5 received, April has 3 sold,
            // and May is again left out.
            Assert.Equal(new[] { (2026, 3, 0, 3, 5), (2026, 4, 0, 3, 0) }, werte.OrderBy(x => x.Monat).Select(x => (x.Jahr, x.Monat, x.Tag, x.Vk, x.We)));
        }
    }
}
