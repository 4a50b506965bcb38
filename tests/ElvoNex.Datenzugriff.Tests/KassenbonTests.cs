/*
 * Checks the till receipt mappers on seeded rows. AuswahlMapper and its Enc variant must read
 * receipts with customer, address and positions under filters. AwalMapper and KareMapper must
 * survive save-update-read-delete round trips, and KabtMapper must look up receipt texts both by
 * number lists and by the receipt overview filter. _Auswahlen seeds the same data in plain or byte
 * form, so one theory covers both Auswahl variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class KassenbonTests : DatenbankTest
    {
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        private void _Auswahlen(bool verschluesselt)
        {
            // For the Enc variant, customer, address, salutation and contact texts are stored as
            // UTF-8 bytes, and the address and salutation rows go to the tables with suffix k; the
            // mapper is expected to turn them back into the same strings.
            Func<string, object> v = s => verschluesselt ? (object)Encoding.UTF8.GetBytes(s) : s;
            string k = verschluesselt ? "k" : "";
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz, fili_land) VALUES (1, 3, 10, 'Zentrale', 'DE')");
            Sql("INSERT dbo.pers (pers_mandant, pers_key_pers, pers_pers, pers_kurz) VALUES (1, 4, 44, 'Anna')");
            Sql("INSERT dbo.kund (kund_mandant, kund_key_kund, kund_kund, kund_kurz) VALUES (1, 5, 5001, @p0), (1, 6, 5002, @p1)", v("Muster"), v("Meier"));
            Sql("INSERT dbo.adre" + k + " (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_anre, adre_name1, adre_plz, adre_ort, adre_land) VALUES (1, 5, 2, 1, 1, @p0, @p1, @p2, 'DE'), (1, 6, 2, 1, 1, @p3, @p1, @p2, 'DE')",
                v("Max Muster"), v("53111"), v("Bonn"), v("Eva Meier"));
            Sql("INSERT dbo.anre" + k + " (anre_mandant, anre_anre, anre_kurz) VALUES (1, 1, @p0)", v("Herr"));
            Sql("INSERT dbo.land (land_mandant, land_land, land_bez) VALUES (1, 'DE', 'Deutschland')");
            Sql("INSERT dbo.kdap (kdap_mandant, kdap_key_kund, kdap_key_kdap, kdap_name) VALUES (1, 5, 9, @p0)", v("Eva Einkauf"));
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_key_lief, agru_gg) VALUES (1, 100, 'A-100', 'Modell X', 8, 1)");
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr) VALUES (1, 100, 1, 'L-1'), (1, 100, 2, 'L-2')");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 8, 800, 'Hersteller')");
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse, grps_druck) VALUES (1, 1, 3, '42', '8')");
            // Bon 20 in branch 3 has an open article position, an open row with article 0,
            // position 255 and price 20, and a closed position with document R-1. Bon 21 belongs
            // to customer 6, and bons 22 and 23 in branch 4 use variants 1 and 2.
            Sql(@"INSERT dbo.awal (awal_posnr, awal_bonpos, awal_bonnr, awal_key_kast, awal_kasse, awal_mandant, awal_key_fili, awal_key_pers, awal_key_kund,
                    awal_key_agru, awal_key_aaus, awal_pos_ref, awal_Menge, awal_VK_Akt, awal_Ausgabe_datum, awal_Offen, awal_belegnummer, awal_key_kdap)
                  VALUES (1, 1, 20, 7, 1, 1, 3, 4, 5, 100, 1, 3, 1, 99.9, @p0, 1, NULL, 9), (1, 2, 20, 7, 1, 1, 3, 4, 5, 0, 0, 255, 0, 20, @p0, 1, NULL, 9),
                         (1, 3, 20, 7, 1, 1, 3, 4, 5, 100, 1, 3, 1, 50, @p0, 0, 'R-1', 9), (1, 1, 21, 7, 1, 1, 3, 4, 6, 100, 1, 3, 2, 10, @p0, 1, NULL, NULL),
                         (1, 1, 22, 7, 1, 1, 4, 4, 5, 100, 1, 3, 1, 10, @p0, 1, NULL, NULL), (1, 1, 23, 7, 1, 1, 4, 4, 5, 100, 2, 3, 1, 10, @p0, 1, NULL, NULL)", Datum);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AuswahlMapper_liest_Bons_mit_Kunde_und_Adresse(bool verschluesselt)
        {
            _Auswahlen(verschluesselt);
            AuswahlMapper mapper = verschluesselt ? new AuswahlEncMapper() : new AuswahlMapper();
            mapper.InitialisiereMapper(Db);

            var auswahlen = mapper.HoleAuswahlenFuerFilter(Server, Filterkriterium.FilterkriterienFuer(Filtertyp.Gleich, Operator.Gleich, "awal_key_fili", 3));

            // Filtering on branch 3 gives bons 20 and 21, but not 22 and 23 from branch 4.
            Assert.Equal(new[] { 20, 21 }, auswahlen.Select(a => a.Bon));
            Auswahl bon = auswahlen[0];
            Assert.Equal(new object[] { "Muster", "Max Muster", "Herr", "53111", "Bonn", "Deutschland", "Eva Einkauf", "Zentrale", "Anna", 9 },
                new object[] { bon.Kunde, bon.Name1, bon.Anrede, bon.Plz, bon.Ort, bon.KundenLandBez, bon.KdapName, bon.Filiale, bon.Verkaeufer, bon.KeyKdap });
            // The 20.00 comes from the row with article 0 and position 255, which is not listed
            // among the positions (1 and 3).
            Assert.Equal(20m, bon.Anzahlung);
            Assert.Equal("R-1", bon.BelegNummer);
            Assert.Equal(new[] { 1, 3 }, bon.Positionen.Select(p => p.BonPosition));
            AuswahlPosition position = bon.Positionen[0];
            // Groesse is expected from grps_groesse (42), not from grps_druck (8).
            Assert.Equal(new object[] { "A-100", "Modell X", "Hersteller", "42", 99.9m, Datum, false },
                new object[] { position.Artikel, position.Modell, position.Hersteller, position.Groesse, position.VkWert, position.AusgeliehenAm, position.InRechnung });
            // Position 3, closed and carrying R-1, is expected to be billed, while position 1 is
            // not.
            Assert.True(bon.Positionen[1].InRechnung);
            Assert.Equal("Meier", auswahlen[1].Kunde);
            Assert.Null(auswahlen[1].KeyKdap);
            Assert.Equal(new[] { 21 }, mapper.HoleAuswahlenFuerFilter(Server, Filterkriterium.FilterkriterienFuer(Filtertyp.Gleich, Operator.Gleich, "awal_key_kund", 6)).Select(a => a.Bon));
            // A filter on a variant column: only bon 23 uses variant 2, whose supplier number is
            // L-2.
            Assert.Equal(new[] { 23 }, mapper.HoleAuswahlenFuerFilter(Server, Filterkriterium.FilterkriterienFuer(Filtertyp.Gleich, Operator.Gleich, "aaus_lianr", "L-2")).Select(a => a.Bon));
            // An empty filter list gives no receipts, not all of them.
            Assert.Empty(mapper.HoleAuswahlenFuerFilter(Server, new List<Filterkriterium>()));
        }

        [Fact]
        public void AwalMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new AwalMapper();
            mapper.InitialisiereMapper(Db);
            var awal = new Awal { awal_posnr = 1, awal_bonpos = 2, awal_bonnr = 20, awal_key_kast = 7, awal_kasse = 1, awal_mandant = 1, awal_key_fili = 3,
                awal_key_agru = 100, awal_key_aaus = 1, awal_menge = 2, awal_vk_akt = 49.5m, awal_offen = true, awal_ausgabe_datum = Datum, awal_editdat = Datum };
            mapper.Speichere(Server, awal);
            awal.awal_menge_offen = 1;
            // The second save with the same key updates the row instead of adding one.
            mapper.Speichere(Server, awal);

            Awal gelesen = mapper.HoleAlle(Server).Single();
            // awal_pos_ref was never set and reads back as null.
            Assert.Equal(new object[] { 1, 49.5m, true, (byte)1, null, Datum }, new object[] { gelesen.awal_menge_offen, gelesen.awal_vk_akt, gelesen.awal_offen, gelesen.awal_key_aaus, gelesen.awal_pos_ref, gelesen.awal_ausgabe_datum });
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
            // A record with only the client set is rejected.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Awal { awal_mandant = 1 }));
        }

        [Fact]
        public void KareMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new KareMapper();
            mapper.InitialisiereMapper(Db);
            var kare = new Kare { kare_bonpos = 1, kare_bonnr = 20, kare_key_kast = 7, kare_kasse = 1, kare_mandant = 1, kare_key_fili = 3, kare_redgru = "R5", kare_redgru_betrag = 5m, kare_editdat = Datum };
            mapper.Speichere(Server, kare);
            kare.kare_aktion = "SOMMER";
            kare.kare_aktion_betrag = 2.5m;
            mapper.Speichere(Server, kare);
            mapper.Speichere(Server, new Kare { kare_bonpos = 2, kare_bonnr = 20, kare_key_kast = 7, kare_kasse = 1, kare_mandant = 1, kare_key_fili = 3, kare_editdat = Datum });

            Kare gelesen = mapper.HoleAlle(Server).Single(x => x.kare_bonpos == 1);
            Assert.Equal(new object[] { "R5", 5m, "SOMMER", 2.5m }, new object[] { gelesen.kare_redgru, gelesen.kare_redgru_betrag, gelesen.kare_aktion, gelesen.kare_aktion_betrag });
            // Deleting bonpos 1 leaves bonpos 2 of the same receipt in place.
            mapper.Loesche(Server, gelesen);
            Assert.Equal(2, mapper.HoleAlle(Server).Single().kare_bonpos);
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Kare { kare_mandant = 1 }));
        }

        [Fact]
        public void KabtMapper_liest_Bontexte_nach_Bonnummern()
        {
            // The text 'O''B' stores O'B, and asking for it checks that a quote in the lookup
            // value still matches; the client 2 row with the same number and Bon C, which is not
            // asked for, stay out.
            Sql("INSERT dbo.kabt (kabt_mandant, kabt_key_fili, kabt_kasse, kabt_key_kast, kabt_lfdnr, kabt_bonnr, kabt_bontext) VALUES (1, 3, 1, 7, 20, '10.1.7.20', 'Bon A'), (1, 3, 1, 7, 21, 'O''B', 'Bon B'), (1, 3, 1, 7, 22, '10.1.7.22', 'Bon C'), (2, 3, 1, 7, 20, '10.1.7.20', 'anderer Mandant')");

            var bons = new KabtMapper().HoleBonnsFuer(Server, new List<string> { "10.1.7.20", "O'B" });

            Assert.Equal(new[] { "Bon A", "Bon B" }, bons.Select(b => b.kabt_bontext).OrderBy(x => x));
        }

        [Fact]
        public void KabtMapper_sucht_Bontexte_nach_Filter_der_Bonuebersicht()
        {
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili) VALUES (1, 3, 10), (1, 4, 11)");
            Sql("INSERT dbo.kabk (kabk_mandant, kabk_key_fili, kabk_kasse, kabk_key_kast, kabk_bonnr, kabk_datum, kabk_key_kund) VALUES (1, 3, 1, 7, 20, @p0, 5), (1, 3, 1, 7, 21, @p1, 6), (1, 4, 2, 8, 30, @p2, 0)",
                Datum, Datum.AddDays(1), Datum.AddDays(2));
            Sql("INSERT dbo.kabp (kabp_mandant, kabp_key_fili, kabp_kasse, kabp_key_kast, kabp_bonnr, kabp_key_agru, kabp_key_aaus, kabp_pos_ref) VALUES (1, 3, 1, 7, 20, 100, 1, 3), (1, 3, 1, 7, 20, 101, 1, 4), (1, 4, 2, 8, 30, 77, 255, 255)");
            Sql("INSERT dbo.kabt (kabt_mandant, kabt_key_fili, kabt_kasse, kabt_key_kast, kabt_lfdnr, kabt_bonnr, kabt_bontext) VALUES (1, 3, 1, 7, 20, '10.1.7.20', 'A'), (1, 3, 1, 7, 21, '10.1.7.21', 'B'), (1, 4, 2, 8, 30, '11.2.8.30', 'C')");
            // Maps old customer 6 to new customer 5.
            Sql("INSERT dbo.kudu (kudu_mandant, kudu_alter_key_kund, kudu_neuer_key_kund) VALUES (1, 6, 5)");
            Sql("INSERT dbo.guts (guts_mandant, guts_key_guts, guts_nummer) VALUES (1, 77, 'G-4711')");
            var mapper = new KabtMapper();
            Func<KassenbonUebersichtFilterParameter, string[]> texte = f => mapper.HoleBonnsFuer(Server, f).Select(b => b.kabt_bontext).ToArray();

            // Results come newest first, and with an empty filter C and B are expected.
            Assert.Equal(new[] { "C", "B" }, texte(new KassenbonUebersichtFilterParameter()));
            // Customer 5 also finds bon 21 of customer 6 through the kudu row.
            Assert.Equal(new[] { "B", "A" }, texte(new KassenbonUebersichtFilterParameter { KeyKund = 5 }));
            // Bis at Datum excludes bon 21, which is one day later, so A is the only match
            // expected for the comma-separated pattern with *.
            Assert.Equal(new[] { "A" }, texte(new KassenbonUebersichtFilterParameter { BonNr = "10,1,7,2*", Bis = Datum }));
            // Only bon 20 in branch 3 has a position for article 100.
            Assert.Equal(new[] { "A" }, texte(new KassenbonUebersichtFilterParameter { KeyAgru = 100, KeyFili = 3 }));
            // Bon 30 has a position with key 77 and 255 as variant and position, and guts 77 has
            // number G-4711; the prefix G-47, from Von onward, finds C.
            Assert.Equal(new[] { "C" }, texte(new KassenbonUebersichtFilterParameter { GutscheinNr = "G-47", Von = Datum.AddDays(1) }));
        }
    }
}
