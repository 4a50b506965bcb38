/*
 * Tests the article mappers and helpers against a test database: reads, saves, price lookups,
 * campaign and booking checks, display texts, and the EAN check digit. _Artikel seeds one article
 * with two variants and a set of sale and purchase prices that change between Jan and Mrz. Most
 * expected prices trace back to those rows. Each test seeds with Sql, initialises a mapper with
 * Db, calls it with Server, and checks the result directly or through Wert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff.Artikelverwaltung.Mapper;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class ArtikelTests : DatenbankTest
    {
        /// <summary>
        /// The two price start days used by _Artikel and the tests. At Mrz, size 1's general sale
        /// price and its purchase price change.
        /// </summary>
        private static readonly DateTime Jan = new DateTime(2026, 1, 1), Mrz = new DateTime(2026, 3, 1);

        /// <summary>
        /// Article 500 (season 3) with variants 1 and 2; variant 1 has two sizes priced from
        /// January and size 1 repriced from March, and a branch 4 price.
        /// </summary>
        private void _Artikel()
        {
            Sql("INSERT dbo.sais (sais_mandant, sais_key_saison, sais_saison, sais_jzkz, sais_bez) VALUES (1, 30, 3, 0, 'Sommer')");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_key_saison, agru_key_lief, agru_editdat) VALUES (1, 500, '4711', 'Pumps', 30, 9, @p0)", Jan);
            // Variant 1 belongs to campaign SALE, and variant 2 to no campaign.
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_farbe, aaus_lianr, aaus_aktion) VALUES (1, 500, 1, 'R', 'L-1', 'SALE'), (1, 500, 2, 'B', 'L-2', NULL)");
            Sql("INSERT dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 'R', 'rot')");
            // Four rows, all for variant 1: branch 0 rows for sizes 1 and 2 from Jan, a new size 1
            // row from Mrz, and a branch 4 size 1 row from Jan.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_soll, arvk_vk_akt, arvk_vk_redu, arvk_mond, arvk_aufs) VALUES " +
                "(1, 500, 1, 0, 1, @p0, 100, 90, 80, 70, 2.5), (1, 500, 1, 0, 2, @p0, 110, 110, 0, 0, 0), (1, 500, 1, 0, 1, @p1, 120, 120, 0, 0, 3), (1, 500, 1, 4, 1, @p0, 95, 95, 0, 0, 0)", Jan, Mrz);
            // Purchase prices for variant 1 size 1: net 40 and gross 50 from Jan, then net 48 and
            // gross 60 from Mrz.
            Sql("INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab, arek_netto, arek_brutto) VALUES (1, 500, 1, 1, @p0, 40, 50), (1, 500, 1, 1, @p1, 48, 60)", Jan, Mrz);
        }

        [Fact]
        public void ArtikelMapper_liest_Artikel_mit_Preisen_und_Sortimenten()
        {
            _Artikel();
            // One assortment head named Grund for variant 1.
            Sql("INSERT dbo.afsk (afsk_Sortiment, afsk_key_aaus, afsk_key_agru, afsk_mandant, afsk_Bez, afsk_Menge, afsk_editor, afsk_Editdat) VALUES (2, 1, 500, 1, 'Grund', 6, 7, @p0)", Jan);
            var mapper = new ArtikelMapper();
            mapper.InitialisiereMapper(Db);

            // Sorted by variant key, so index 0 is variant 1 and index 1 is variant 2.
            var artikel = mapper.HoleAlle(Server).OrderBy(a => a.Ausfuehrung.aaus_key_aaus).ToList();

            Assert.Equal(2, artikel.Count);
            Assert.Equal("4711", artikel[0].Grunddaten.agru_anr);
            // Season number 3 is read from sais through agru_key_saison 30.
            Assert.Equal(3, artikel[0].Grunddaten.agru_sais_saison);
            // No minimum order row is seeded, yet the minimum order object is expected to carry
            // the article key 500.
            Assert.Equal(500, artikel[0].ArtikelMindestBestellMenge.ambm_key_agru);
            // All four arvk rows of variant 1 are returned, including the branch 4 row.
            Assert.Equal(4, artikel[0].Preise.Count);
            // The current price set ends the day before the Mrz start.
            Assert.Equal(Mrz.AddDays(-1), artikel[0].Artikelpreise.BisDatum);
            Assert.Equal("Grund", artikel[0].ArtikelSortimente.Single().Kopf.afsk_bez);
            // Variant 2 has no price rows.
            Assert.Empty(artikel[1].Preise);
        }

        [Fact]
        public void ArtikelMapper_gibt_Preis_zum_Datum_fuer_Filiale_und_Groesse()
        {
            _Artikel();
            var mapper = new ArtikelMapper();
            mapper.InitialisiereMapper(Db);
            var artikel = new ArtikelSuche { agru_key_agru = 500, aaus_key_aaus = 1 };

            // Ten days after Jan, the Jan size 1 row with price 100 applies.
            Assert.Equal(100m, mapper.HoleArtikelpreiseFuer(Server, artikel, new GroesseSuche { grps_pos_ref = 1 }, 0, Jan.AddDays(10)).Vk.arvk_vk_soll);
            // Branch 7 has no row of its own, so the branch 0 row from Mrz with price 120 is
            // expected.
            Assert.Equal(120m, mapper.HoleArtikelpreiseFuer(Server, artikel, new GroesseSuche { grps_pos_ref = 1 }, 7, Mrz).Vk.arvk_vk_soll);
            // Branch 4's own Jan row with price 95 is expected ahead of the newer branch 0 row
            // from Mrz.
            Assert.Equal(95m, mapper.HoleArtikelpreiseFuer(Server, artikel, new GroesseSuche { grps_pos_ref = 1 }, 4, Mrz).Vk.arvk_vk_soll);
            // From Mrz on, the purchase price is the later row with gross 60.
            Assert.Equal(60m, mapper.HoleArtikelpreiseFuer(Server, artikel, new GroesseSuche { grps_pos_ref = 1 }, 0, Mrz).Ek.arek_brutto);
            // Before the earliest start day no price exists, so the result is null.
            Assert.Null(mapper.HoleArtikelpreiseFuer(Server, artikel, new GroesseSuche { grps_pos_ref = 1 }, 0, Jan.AddDays(-1)));
        }

        [Fact]
        public void ArtikelMapper_zuletzt_bearbeiteter_Artikel_und_Preisaktion()
        {
            var mapper = new ArtikelMapper();
            mapper.InitialisiereMapper(Db);
            // With an empty table, the result is null.
            Assert.Null(mapper.HoleZuletztBearbeitetenArtikel(Server));
            _Artikel();
            // Article 501 was edited at Mrz, and article 502 of mandant 2 a day later. 502 must be
            // ignored, so 4712 is expected ahead of article 500, edited at Jan.
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_key_lief, agru_editdat) VALUES (1, 501, '4712', 9, @p0), (2, 502, '9999', 9, @p1)", Mrz, Mrz.AddDays(1));
            Assert.Equal("4712", mapper.HoleZuletztBearbeitetenArtikel(Server));

            // Campaign SALE runs from Jan to Mrz.
            Sql("INSERT dbo.akti (akti_mandant, akti_aktion, akti_ab, akti_bis) VALUES (1, 'SALE', @p0, @p1)", Jan, Mrz);
            // Variant 1 is in SALE five days after Jan but not on the day before Jan. Variant 2
            // has no campaign, so it is never in one.
            Assert.True(mapper.IstArtikelInPreisAktion(Server, 500, 1, Jan.AddDays(5)));
            Assert.False(mapper.IstArtikelInPreisAktion(Server, 500, 1, Jan.AddDays(-1)));
            Assert.False(mapper.IstArtikelInPreisAktion(Server, 500, 2, Jan.AddDays(5)));
        }

        [Fact]
        public void ArtikelMapper_speichert_Grunddaten_und_Ausfuehrung()
        {
            var mapper = new ArtikelMapper();
            mapper.InitialisiereMapper(Db);
            var artikel = new Artikel
            {
                Grunddaten = new Agru { agru_mandant = 1, agru_key_agru = 600, agru_anr = "600", agru_key_lief = 9 },
                Ausfuehrung = new Aaus { aaus_mandant = 1, aaus_key_agru = 600, aaus_key_aaus = 1, aaus_lianr = "X" }
            };
            // The first save inserts article 600. The second save, after aaus_lianr changes, must
            // update the existing variant row.
            mapper.Speichere(Server, artikel);
            artikel.Ausfuehrung.aaus_lianr = "Y";
            mapper.Speichere(Server, artikel);

            Assert.Equal("600", Wert("SELECT agru_anr FROM dbo.agru WHERE agru_key_agru = 600"));
            Assert.Equal("Y", Wert("SELECT aaus_lianr FROM dbo.aaus WHERE aaus_key_agru = 600"));
            // Saving null records an error in AktuelleFehlermeldungen instead of throwing.
            mapper.Speichere(Server, null);
            Assert.True(mapper.AktuelleFehlermeldungen.HatFehler());

            var datenMapper = new ArtikeldatenMapper();
            datenMapper.InitialisiereMapper(Db);
            artikel.Ausfuehrung.aaus_lianr = "Z";
            // ArtikeldatenMapper saves the same head and variant and overwrites aaus_lianr with Z.
            datenMapper.Speichere(Server, new Artikeldaten { Grunddaten = artikel.Grunddaten, Ausfuehrung = artikel.Ausfuehrung });
            Assert.Equal("Z", Wert("SELECT aaus_lianr FROM dbo.aaus WHERE aaus_key_agru = 600"));
        }

        [Fact]
        public void ArtikeldatenMapper_liest_Bezeichnungen_und_Preisinfo()
        {
            _Artikel();
            // Supplier 9 supplies the manufacturer number 123 and the short name.
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 9, 123, 'Hersteller')");
            var mapper = new ArtikeldatenMapper();
            mapper.InitialisiereMapper(Db);

            // Selects variant 1, whose colour R has the description rot.
            var daten = (Artikeldaten)mapper.HoleAlle(Server).Single(a => a.Ausfuehrung.aaus_key_aaus == 1);

            Assert.Equal("rot", daten.Weitere.farb_bez);
            Assert.Equal("Sommer", daten.Weitere.sais_bez);
            Assert.Equal(123m, daten.Weitere.lief_lief);
            Assert.Equal("Hersteller", daten.Weitere.lief_kurz);
            // Without permission to see purchase prices, both purchase parts show as ----. The 90
            // is the current sale price of the Jan size 1 row. string.Format builds the expected
            // text with the current culture's decimal separator.
            Assert.Equal(string.Format("---- / ---- / {0:0.00}", 90m), daten.Weitere.weitere_ek_br_ek_ne_vk_akt);
            // The expected counts are 2 and 1. The data has price rows from two start days and one
            // branch-specific row, for branch 4.
            Assert.Equal("2", daten.Weitere.weitere_Preisspruenge);
            Assert.Equal("1", daten.Weitere.weitere_Filialpreise);

            // With permission granted, the Jan purchase prices appear: gross 50 and net 40.
            mapper.BenutzerDarfEkPreisAnzeigen = true;
            daten = (Artikeldaten)mapper.HoleAlle(Server).Single(a => a.Ausfuehrung.aaus_key_aaus == 1);
            Assert.Equal(string.Format("{0:0.00} / {1:0.00} / {2:0.00}", 50m, 40m, 90m), daten.Weitere.weitere_ek_br_ek_ne_vk_akt);
            // The second text is expected as purchase gross 50, sale price 100 and 2 as its third
            // value.
            Assert.Equal(string.Format("{0:0.00} / {1:0.00} / {2:0.00}", 50m, 100m, 2m), daten.Weitere.weitere_ek_br_vk_s_af_br);
        }

        [Fact]
        public void AvwArtikelMapper_liest_die_Artikelvarianten()
        {
            _Artikel();
            // Article 501 is marked deleted. Neither its variant nor the mandant 2 variant may be
            // counted.
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_key_lief, agru_deldat) VALUES (1, 501, 9, @p0)", Jan);
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus) VALUES (1, 501, 1), (2, 500, 1)");
            var mapper = new AvwArtikelMapper();
            mapper.InitialisiereMapper(Db);
            // Only the two mandant 1 variants of article 500 remain.
            Assert.Equal(2, mapper.HoleAlle(Server).Count);
        }

        [Fact]
        public void ArtikelpreisOptionen_liest_Option_56_des_Mandanten()
        {
            var optionen = new ArtikelpreisOptionen();
            optionen.InitialisiereArtikelpreisOptionen(Db);
            // With no option row, the answer is true.
            Assert.True(optionen.KoennenReduziertePreiseWeiterReduziertWerden(Server));
            Sql("INSERT dbo.opti (opti_mandant, opti_option, opti_wert) VALUES (1, 56, '0'), (2, 56, '1')");
            // Mandant 1's '0' makes the answer false. Mandant 2's '1' keeps it true for a
            // ServerParameter with Mandant 2.
            Assert.False(optionen.KoennenReduziertePreiseWeiterReduziertWerden(Server));
            Assert.True(optionen.KoennenReduziertePreiseWeiterReduziertWerden(new ServerParameter { Mandant = 2 }));
        }

        [Fact]
        public void ArtikelAktionenMapper_gibt_laufende_Aktionen_des_Artikels()
        {
            // The campaign windows are set relative to now, so the expected running campaign holds
            // whenever the test runs.
            DateTime heute = DateTime.Now;
            // Campaign 11 runs from five days ago to five days ahead, and 12 ended yesterday.
            // Campaign 13 would still be running but is marked deleted.
            Sql("INSERT dbo.pmak (pmak_mandant, pmak_key_pmak, pmak_nummer, pmak_von, pmak_bis, pmak_deldat) VALUES (1, 1, 11, @p0, @p1, NULL), (1, 2, 12, @p0, @p2, NULL), (1, 3, 13, @p0, @p1, @p0)",
                heute.AddDays(-5), heute.AddDays(5), heute.AddDays(-1));
            // Variant 1 is linked twice to campaign 1 and once each to campaigns 2 and 3. Variant
            // 2 is linked only to campaign 1.
            Sql("INSERT dbo.pmap (pmap_mandant, pmap_key_pmak, pmap_key_agru, pmap_key_aaus) VALUES (1, 1, 500, 1), (1, 1, 500, 1), (1, 2, 500, 1), (1, 3, 500, 1), (1, 1, 500, 2)");
            var mapper = new ArtikelAktionenMapper();
            mapper.InitialisiereMapper(Db);

            // A single result is expected: the duplicate links collapse, and the ended and deleted
            // campaigns are left out.
            var aktion = mapper.HoleArtikelAktionenFuer(Server, 500, 1).Single();
            Assert.Equal(11, aktion.pmak_nummer);
            Assert.Equal(1, aktion.pmak_mandant);
        }

        [Fact]
        public void Ermittler_melden_Buchungen_und_Bestandsbuchungen()
        {
            // Variant 1 is booked in branch 3, and variant 2 with a null branch.
            Sql("INSERT dbo.bebw (bebw_mandant, bebw_key_agru, bebw_key_aaus, bebw_key_fili) VALUES (1, 500, 1, 3), (1, 500, 2, NULL)");
            var bebucht = new ArtikelBebuchtErmittler();
            var bestand = new ArtikelBestandsbuchungenErmittler();
            bestand.Initialisiere(Db);

            // For GibtEsBuchungenFuer any booking row counts, including the null-branch row.
            // Variant 3 has no booking rows.
            Assert.True(bebucht.GibtEsBuchungenFuer(Server, 500, 1));
            Assert.True(bebucht.GibtEsBuchungenFuer(Server, 500, 2));
            Assert.False(bebucht.GibtEsBuchungenFuer(Server, 500, 3));
            // For stock bookings, the null-branch row of variant 2 does not count.
            Assert.True(bestand.GibtEsBestandbuchungenFuer(Server, 500, 1));
            Assert.False(bestand.GibtEsBestandbuchungenFuer(Server, 500, 2));
        }

        [Fact]
        public void SchaufensterArtikelMapper_liest_Artikel_mit_Preisen_und_Bestand()
        {
            _Artikel();
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_kurz) VALUES (1, 9, 'Hersteller')");
            Sql("UPDATE dbo.agru SET agru_schaufensterartikel = 1");
            // Stock rows for variant 1: 3 pieces in size 1 and 4 in size 2, with sold and dispo
            // values beside them.
            Sql("INSERT dbo.abes (abes_mandant, abes_key_agru, abes_key_aaus, abes_pos_ref, abes_m_bestand, abes_m_verkauft, abes_m_dispo) VALUES (1, 500, 1, 1, 3, 1, 2), (1, 500, 1, 2, 4, 0, 0)");
            // Variant 2 gets a sale price from Mrz.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt) VALUES (1, 500, 2, 0, 1, @p0, 99.90)", Mrz);
            var mapper = new SchaufensterArtikelMapper();
            mapper.InitialisiereMapper(Db);

            // Exactly one shop-window article is expected.
            var artikel = mapper.HoleAlle(Server).Single();
            Assert.Equal("4711", artikel.Artikelnummer);
            Assert.Equal("Hersteller", artikel.Hersteller);
            Assert.Equal("Sommer", artikel.Saison);
            // Net purchase price 48 and gross sale price 120 come from the Mrz rows of variant 1
            // size 1.
            Assert.Equal(48m, artikel.EkNetto);
            Assert.Equal(120m, artikel.VkBrutto);
            // Stock 7 is 3 + 4 from abes_m_bestand; the sold and dispo quantities are not
            // subtracted.
            Assert.Equal(7m, artikel.Bestand);
        }

        [Fact]
        public void EanPruefsummenErmittler_haengt_Pruefziffer_an()
        {
            var ermittler = new EanPruefsummenErmittler();
            // Standard EAN check digit: weighting the 12 digits 1, 3, 1, 3 and so on from the left
            // sums to 89, and (10 - 89 mod 10) mod 10 = 1.
            Assert.Equal("4006381333931", ermittler.Ermittle("400638133393"));
            // For the 8-digit code, weighting the seven digits 3, 1, 3 and so on from the left
            // sums to 86, which gives check digit 4.
            Assert.Equal("96385074", ermittler.Ermittle("9638507"));
        }
    }
}
