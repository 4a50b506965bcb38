/*
 * Checks two article-list mappers against rows written through the Sql helper of DatenbankTest.
 * The overview test fills article, variant, supplier, colour, country, shipping, stock, price,
 * branch and booking tables for article 100, but only agru and aaus rows for article 200. It then
 * asks MasArtikelUebersichtMapper for a chosen column set and checks display texts, summed
 * quantities, the price in effect and the online return rate. The ListenArtikelMapper tests share
 * one seeding helper that mixes a live article, a deleted article and rows of a second mandant, so
 * each lookup shows which rows it drops. Each mapper is bound to Db through InitialisiereMapper
 * and then queried with Server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Einstellungenverwaltung;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class ArtikelUebersichtTests : DatenbankTest
    {
        /// <summary>
        /// Builds the filter list for a single equality condition (Filtertyp.Gleich,
        /// Operator.Gleich) on one column, in the form the mappers take as their filter argument.
        /// </summary>
        private static List<Filterkriterium> _Filter(string feld, object wert) => Filterkriterium.FilterkriterienFuer(Filtertyp.Gleich, Operator.Gleich, feld, wert);

        [Fact]
        public void MasArtikelUebersichtMapper_holt_gewaehlte_Spalten_mit_Texten_Mengen_Preisen_und_Retourenquote()
        {
            DateTime heute = DateTime.Today;
            Sql("INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_key_lief, agru_warengrp, agru_ursprungsland) VALUES (1, 100, 'A-100', 5, 'WG1', 'IT'), (1, 200, 'A-200', 5, 'WG1', 'IT')");
            Sql("INSERT INTO dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_farbe) VALUES (1, 100, 1, 'RT'), (1, 200, 1, 'RT')");
            Sql("INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 5, 1234, 'Schuhfix')");
            Sql("INSERT INTO dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 'RT', 'Rot')");
            Sql("INSERT INTO dbo.liso (liso_iso_code_2, liso_land_bez) VALUES ('IT', 'Italien')");
            Sql("INSERT INTO dbo.attr (attr_mandant, attr_key_agru, attr_key_aaus, attr_vers_vers, attr_oss) VALUES (1, 100, 1, 'V1', 1)");
            Sql("INSERT INTO dbo.vers (vers_mandant, vers_vers, vers_bez) VALUES (1, 'V1', 'Paket')");
            // The two stock rows for branches 1 and 2 sum to Bestand 3 + 5 = 8, Dispo 1 + 0 = 1
            // and Umsatz 2 + 4 = 6, as asserted below.
            Sql("INSERT INTO dbo.abes (abes_mandant, abes_key_agru, abes_key_aaus, abes_key_fili, abes_pos_ref, abes_m_bestand, abes_m_dispo, abes_m_verkauft) VALUES (1, 100, 1, 1, 1, 3, 1, 2), (1, 100, 1, 2, 1, 5, 0, 4)");
            // One purchase price took effect a year ago and the other starts in five days; the
            // expected 20/23.8 shows that only the price already in effect counts.
            Sql("INSERT INTO dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab, arek_netto, arek_brutto) VALUES (1, 100, 1, 1, @p0, 20, 23.8), (1, 100, 1, 1, @p1, 30, 35.7)", heute.AddYears(-1), heute.AddDays(5));
            Sql("INSERT INTO dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_soll, arvk_vk_redu, arvk_mond) VALUES (1, 100, 1, 0, 1, @p0, 59.95, 49.95, 69.95)", heute.AddYears(-1));
            // Branch 9 is flagged online and branch 1 is not; the online figures below depend on
            // this flag.
            Sql("INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_onlinefiliale) VALUES (1, 1, 0), (1, 9, 1)");
            // On the online branch there are sales (buchart 9) of -4 and -1 and a return (buchart
            // 16) of 2; branch 1 adds a sale of -6 that only UmsatzPlus sees.
            foreach (var (fili, buchart, menge) in new[] { (9, 9, -4), (9, 9, -1), (9, 16, 2), (1, 9, -6) })
                Sql("INSERT INTO dbo.bkor (bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_key_fili, bkor_bestandsart, bkor_buchart, bkor_budat, bkor_menge) VALUES (1, 100, 1, @p0, 'B', @p1, @p2, @p3)", fili, buchart, heute, menge);
            // The requested columns travel as Aein rows whose aein_wert holds either a table
            // column or a computed name such as Bestand or OnlineRetourenquote.
            var spalten = new[] { "agru_anr", "LiefSucheAnzeigeText", "aaus_farbe", "FarbSucheAnzeigeText", "VersSucheAnzeigeText", "LandIsoSucheAnzeigeText", "attr_oss", "Bestand", "VkSoll", "OnlineRetourenquote", "OnlineVerkauf", "OnlineRuecknahme" }
                .Select(x => new Aein { aein_wert = x }).ToList();

            var mapper = new MasArtikelUebersichtMapper();
            mapper.InitialisiereMapper(Db);
            // Only article 100 carries the number A-100, so the filter yields exactly one row;
            // Single would throw on none or on several.
            var zeile = mapper.HoleArtikelUebersichtFuer(Server, _Filter("agru_anr", "A-100"), spalten, new ArtikellistenDefinitionen()).Single();

            // agru_key_agru and aaus_key_aaus are not in the column list but are still filled.
            Assert.Equal(("A-100", 100, (byte)1), (zeile.agru_anr, zeile.agru_key_agru, zeile.aaus_key_aaus));
            // Each display text joins the code and its description with one space; for example,
            // supplier number 1234 and short name Schuhfix give "1234 Schuhfix".
            Assert.Equal(("1234 Schuhfix", "RT Rot", "V1 Paket", "IT Italien"), (zeile.LiefSucheAnzeigeText, zeile.FarbSucheAnzeigeText, zeile.VersSucheAnzeigeText, zeile.LandIsoSucheAnzeigeText));
            Assert.True(zeile.attr_oss.Wert);
            Assert.Equal((8, 1, 6), (zeile.Bestand, zeile.Dispo, zeile.Umsatz));
            // VkEmpf comes from arvk_mond, which was seeded as 69.95.
            Assert.Equal((20m, 23.8m, 59.95m, 49.95m, 69.95m), (zeile.EkNetto, zeile.EkBrutto, zeile.VkSoll, zeile.VkRedu, zeile.VkEmpf));
            // 2 online returns of 5 online sales; the sale of branch 1 is not online.
            Assert.Equal((40m, 5, 2), (zeile.OnlineRetourenquote, zeile.OnlineVerkauf, zeile.OnlineRuecknahme));

            // A second call on the instance with UmsatzPlus alone: the sales of every branch, without the stock block.
            var umsatzPlus = mapper.HoleArtikelUebersichtFuer(Server, null, new List<Aein> { new Aein { aein_wert = "UmsatzPlus" } }, new ArtikellistenDefinitionen());
            // 11 is 4 + 1 + 6 from the three buchart-9 bookings, and the buchart-16 return of 2 is
            // not subtracted; article 200, which has no bookings, still appears with zeros because
            // the filter is null.
            Assert.Equal(new[] { (100, 11, 0), (200, 0, 0) }, umsatzPlus.Select(x => (x.agru_key_agru, x.UmsatzPlus, x.Bestand)).OrderBy(x => x));
        }

        /// <summary>
        /// Seeds supplier 5 for mandants 1 and 2, live articles 100 and 200, article 300 with a
        /// deletion date and a mandant-2 article 100. It adds variant rows with manufacturer
        /// numbers and image names for mandant 1 only, and returns an initialised mapper.
        /// </summary>
        private ListenArtikelMapper _ListenArtikelMapper()
        {
            Sql("INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_kurz) VALUES (1, 5, 'Schuhfix'), (2, 5, 'Fremd')");
            Sql("INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_key_lief, agru_deldat) VALUES (1, 100, 'A-100', 'Derby', 5, NULL), (1, 200, 'A-200', 'Slipper', 5, NULL), (1, 300, 'A-300', 'Alt', 5, @p0), (2, 100, 'A-100', 'Fremd', 5, NULL)", new DateTime(2025, 1, 1));
            Sql("INSERT INTO dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_bild_name) VALUES (1, 100, 1, 'H-1', 'derby.jpg'), (1, 200, 1, 'H-2', 'slipper.jpg'), (1, 300, 1, 'H-3', 'alt.jpg')");
            var mapper = new ListenArtikelMapper();
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        [Fact]
        public void ListenArtikelMapper_sucht_Artikel_des_Mandanten_nach_Filter()
        {
            // The mandant-2 supplier with the same key 5 is named Fremd, so HerstellerKurzBez
            // Schuhfix shows that the supplier join stays within mandant 1.
            var artikel = _ListenArtikelMapper().SucheArtikelFuer(Server, _Filter("agru_libez", "Derby")).Single();
            Assert.Equal((100, "A-100", "Derby", "Schuhfix", "H-1", "derby.jpg"), (artikel.ArtikelKey, artikel.Artikelnummer, artikel.Modell, artikel.HerstellerKurzBez, artikel.BestellNrHersteller, artikel.Bildname));
        }

        [Fact]
        public void ListenArtikelMapper_laedt_Bilder()
        {
            // Of the keys passed, 300 has a deletion date and 999 does not exist, so only 100
            // comes back; the image query leaves the supplier name null.
            var bilder = _ListenArtikelMapper().LadeBilderFuer(Server, new List<int> { 100, 300, 999 });
            Assert.Equal(new[] { (100, "derby.jpg", (string)null) }, bilder.Select(x => (x.ArtikelKey, x.Bildname, x.HerstellerKurzBez)));
        }

        [Fact]
        public void ListenArtikelMapper_laedt_Herstellerdaten()
        {
            var daten = _ListenArtikelMapper().LadeHerstellerdatenFuer(Server, new List<int> { 100, 200 });
            // Supplier data arrive for both articles in key order, with Bildname left null.
            Assert.Equal(new[] { (100, "H-1", "Schuhfix", (string)null), (200, "H-2", "Schuhfix", null) }, daten.Select(x => (x.ArtikelKey, x.BestellNrHersteller, x.HerstellerKurzBez, x.Bildname)));
        }

        [Fact]
        public void ListenArtikelMapper_laedt_Eigenschaften_und_gibt_ohne_Treffer_eine_leere_Liste()
        {
            var mapper = _ListenArtikelMapper();
            // The property load fills image, manufacturer number and supplier name but leaves
            // Artikelnummer null.
            var eigenschaften = mapper.LadeEingenschaftenFuer(Server, new List<int> { 200 }).Single();
            Assert.Equal(("slipper.jpg", "H-2", "Schuhfix", (string)null), (eigenschaften.Bildname, eigenschaften.BestellNrHersteller, eigenschaften.HerstellerKurzBez, eigenschaften.Artikelnummer));
            // An unknown key and an empty key list both give an empty list, not null and not an
            // exception.
            Assert.Empty(mapper.LadeEingenschaftenFuer(Server, new List<int> { 999 }));
            Assert.Empty(mapper.LadeEingenschaftenFuer(Server, new List<int>()));
        }
    }
}
