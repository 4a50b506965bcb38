/*
 * Checks the EP mappers against seeded article, price, label and branch rows. It covers the
 * barcode, EAN, label-barcode and storage-place lookups of EpArtikelAnfrageMapper, the label data
 * of EpEtikettendatenMapper, the save-update-read-delete round trips of EpapMapper and EpzaMapper,
 * and the branch list of LogFilialErmittlerMapper. Most tests first seed the shared article data
 * through _Artikel, and each mapper is bound to the database with InitialisiereMapper before any
 * query.
 */
using System;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class EpTests : DatenbankTest
    {
        private static readonly DateTime Datum = new DateTime(2026, 1, 1);
        /// <summary>
        /// The tests expect this house barcode to resolve to article 500, variant 1, size position
        /// 3.
        /// </summary>
        private const string Ipos = "001000000500001003";

        /// <summary>
        /// Article 500 (variant 1, size group 12: pos 3 = "42", pos 4 = "43") with EAN 4001234567890
        /// on pos 4; prices from 2026-01-01: 59.90 for all branches, 49.90 in branch 5; from
        /// 2099-01-01 a future price of 39.90.
        /// </summary>
        private void _Artikel()
        {
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_gg, agru_key_lief, agru_trademark) VALUES (1, 500, 'A-500', 'Sneaker', 12, 10, 'TM'), (1, 501, 'A-501', 'Alt', 12, 10, NULL)");
            // Article 501 is marked deleted, and the label and storage-place tests below expect
            // none of its rows in their results.
            Sql("UPDATE dbo.agru SET agru_deldat = @p0 WHERE agru_key_agru = 501", Datum);
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_bild_name, aaus_lagerplatz, aaus_farbe) VALUES (1, 500, 1, 'LI-77', 'b.jpg', 'L-01', 3), (1, 501, 1, 'LI-78', NULL, 'L-01', NULL)");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_kurz) VALUES (1, 10, 'Hersteller AG')");
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_int_pos, grps_druck) VALUES (1, 12, 3, 1, '42'), (1, 12, 4, 2, '43')");
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_pos_ref, aean_ean13_bereinigt) VALUES (1, 500, 1, 4, '4001234567890')");
            Sql("INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab) VALUES (1, 500, 1, 10, @p0), (1, 500, 1, 10, @p1)", Datum, new DateTime(2099, 1, 1));
            // Prices sit under pos_ref 10, not under the size positions 3 and 4, and the tests
            // expect such a row to serve both sizes unless a row for the exact position exists;
            // branch 0 holds the price for all branches.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt, arvk_vk_soll, arvk_vk_redu, arvk_mond) VALUES " +
                "(1, 500, 1, 0, 10, @p0, 59.9, 69.9, 10, 79.9), (1, 500, 1, 5, 10, @p0, 49.9, 69.9, 20, 79.9), (1, 500, 1, 0, 10, @p1, 39.9, 69.9, 30, 79.9)", Datum, new DateTime(2099, 1, 1));
        }

        /// <summary>
        /// Binds a new mapper to this test's data access object, and the queries below run only
        /// after this call.
        /// </summary>
        private EpArtikelAnfrageMapper _Mapper()
        {
            var mapper = new EpArtikelAnfrageMapper();
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        [Fact]
        public void HoleArtikelFuer_findet_Hausbarcode_und_Lieferanten_EAN()
        {
            _Artikel();
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr) VALUES (1, 500, 2, 'LI-79')");
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_pos_ref, aean_ean13_bereinigt) VALUES (1, 500, 2, 4, '4001234567906')");
            // Gives variant 2 its own cost and price rows, and gives variant 1 an extra row for
            // position 3 only.
            Sql("INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab) VALUES (1, 500, 2, 10, @p0), (1, 500, 1, 3, @p0)", Datum);
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_akt) VALUES (1, 500, 2, 0, 10, @p0, 89.95), (1, 500, 1, 0, 3, @p0, 45)", Datum);
            var mapper = _Mapper();

            // Position 3 has its own price row of 45.00, which is expected to win over the 59.90
            // stored under pos_ref 10.
            EpArtikel haus = mapper.HoleArtikelFuer(Server, Ipos);
            Assert.Equal(("A-500", "Hersteller AG", "LI-77", "42", (byte)3, 45m, "L-01"), (haus.Artikelnummer, haus.Hersteller, haus.Herstellerartikelnr, haus.Groesse, haus.PosRef, haus.VkAkt, haus.Lagerplatz));

            // Two leading zeros in front of the 13-digit EAN are expected to still find pos 4 of
            // variant 1, whose only price is the 59.90 under pos_ref 10.
            EpArtikel fremd = mapper.HoleArtikelFuer(Server, "004001234567890");
            Assert.Equal(("Sneaker", "43", (byte)4, 59.9m), (fremd.Modell, fremd.Groesse, fremd.PosRef, fremd.VkAkt));
            Assert.Equal(89.95m, mapper.HoleArtikelFuer(Server, "4001234567906").VkAkt);

            // An unknown EAN gives null rather than an exception.
            Assert.Null(mapper.HoleArtikelFuer(Server, "4009999999999"));
        }

        [Fact]
        public void HoleArtikelFuerBarcode_gibt_die_Treffer_beider_Wege()
        {
            _Artikel();
            var mapper = _Mapper();

            Assert.Equal("42", mapper.HoleArtikelFuerBarcode(Server, Ipos).Single().Groesse);
            Assert.Equal("43", mapper.HoleArtikelFuerBarcode(Server, "4001234567890").Single().Groesse);
            // A house barcode that matches no seeded article yields an empty list.
            Assert.Empty(mapper.HoleArtikelFuerBarcode(Server, "001000000999001003"));
        }

        [Fact]
        public void HoleArtikelFuerBarcode_mit_Preisdatum_nimmt_den_Filialpreis_zum_Datum()
        {
            _Artikel();
            var mapper = _Mapper();
            var stichtag = new DateTime(2026, 3, 1);

            // On the reference date branch 5 has its own row (49.90, target 69.90, reduction 20),
            // which is expected to win over the 59.90 row of branch 0; PreisDatum carries that
            // row's start, Datum.
            EpArtikel filiale = mapper.HoleArtikelFuerBarcode(Server, Ipos, stichtag, 5).Single();
            Assert.Equal((49.9m, 69.9m, 20m, Datum, "42"), (filiale.VkNeu, filiale.VkSoll, filiale.VkRedu, filiale.PreisDatum, filiale.Groesse));

            // Branch 6 has no row of its own, so the branch 0 price of 59.90 applies.
            EpArtikel zentral = mapper.HoleArtikelFuerBarcode(Server, "4001234567890", stichtag, 6).Single();
            Assert.Equal((59.9m, "43"), (zentral.VkNeu, zentral.Groesse));

            // With a reference date after the future row's start, branch 6 gets 39.90 from that
            // row instead of 59.90 from the older one.
            Assert.Equal(39.9m, mapper.HoleArtikelFuerBarcode(Server, Ipos, new DateTime(2099, 2, 1), 6).Single().VkNeu);
        }

        [Fact]
        public void HoleArtikelFuerEtikettenbarcode_und_Lagerplatz()
        {
            _Artikel();
            Sql("INSERT dbo.epza (epza_mandant, epza_barcode_etikett, epza_key_agru, epza_key_aaus, epza_pos_ref, epza_key_fili, epza_barcode_artikel, epza_editor, epza_editdat) VALUES (1, 'ETI-1', 500, 1, 4, 5, '4001234567890', 7, @p0)", Datum);
            Sql("INSERT dbo.lage (lage_mandant, lage_lagerplatz) VALUES (1, 'L-01')");
            var mapper = _Mapper();

            EpArtikel etikett = mapper.HoleArtikelFuerEtikettenbarcode(Server, "ETI-1");
            Assert.Equal(("A-500", "43", (byte)4), (etikett.Artikelnummer, etikett.Groesse, etikett.PosRef));
            Assert.Null(mapper.HoleArtikelFuerEtikettenbarcode(Server, "ETI-2"));

            // Both 500/1 and 501/1 carry storage place L-01, yet only one result, for article 500,
            // is expected; 501 is the deleted article.
            var lagerplatz = mapper.HoleArtikelFuerLagerplatz(Server, "L-01");
            Assert.Equal(("A-500", 500, (byte)1, "Hersteller AG"), (lagerplatz.Single().Artikelnummer, lagerplatz.Single().KeyAgru, lagerplatz.Single().KeyAaus, lagerplatz.Single().Hersteller));
            Assert.Empty(mapper.HoleArtikelFuerLagerplatz(Server, "L-09"));
        }

        [Fact]
        public void EpEtikettendatenMapper_liest_Etiketten_je_Filiale_Artikel_und_EAN()
        {
            _Artikel();
            // Labels for branches 5 and 6 of article 500, plus one for the deleted article 501 in
            // branch 6.
            Sql("INSERT dbo.epza (epza_mandant, epza_barcode_etikett, epza_key_agru, epza_key_aaus, epza_pos_ref, epza_key_fili, epza_barcode_artikel, epza_editor, epza_editdat) VALUES " +
                "(1, 'E5', 500, 1, 3, 5, '111', 7, @p0), (1, 'E6', 500, 1, 4, 6, '222', 7, @p0), (1, 'E7', 501, 1, 3, 6, '333', 7, @p0)", Datum);
            Sql("INSERT dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 3, 'rot')");
            Sql("INSERT dbo.trmk (trmk_mandant, trmk_Trademark, trmk_Bez) VALUES (1, 'TM', 'Marke')");
            // A later price row for branch 7, which has no labels; the expected values for
            // branches 5 and 6 show that this row is not used for them.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_soll) VALUES (1, 500, 1, 7, 10, @p0, 1)", Datum.AddDays(1));
            var mapper = new EpEtikettendatenMapper();
            mapper.InitialisiereMapper(Db);

            EpEtikettendaten filiale5 = mapper.HoleEtikettendatenFuer(Server, 5).Single();
            // VkEmpf comes from arvk_mond (79.90), Farbe from aaus_farbe 3 through dbo.farb, and
            // Handelsmarke from agru_trademark TM through dbo.trmk; size 42 matches label position
            // 3.
            Assert.Equal(("111", 69.9m, 79.9m, 20m, "rot", "Marke", "42", 5), (filiale5.EpzaBarcodeArtikel, filiale5.VkSoll, filiale5.VkEmpf, filiale5.VkRedu, filiale5.Farbe, filiale5.Handelsmarke, filiale5.Groesse, filiale5.KeyFili));
            EpEtikettendaten filiale6 = mapper.HoleEtikettendatenFuer(Server, 6).Single();
            // Branch 6 takes reduction 10 from the current branch 0 row, not 30 from the future
            // one.
            Assert.Equal(("222", 10m, "43"), (filiale6.EpzaBarcodeArtikel, filiale6.VkRedu, filiale6.Groesse));
            Assert.Equal(new[] { 5, 6 }, mapper.HoleEtikettendatenFuerArtikel(Server, 500).Select(e => e.KeyFili).OrderBy(x => x));
            Assert.Equal("Sneaker", mapper.HoleEtikettendatenFuerEanUndFiliale(Server, "222", 6).Single().Modell);
            // EAN 222 belongs to a branch 6 label, so asking for it in branch 5 finds nothing; the
            // EAN and the branch must both match.
            Assert.Empty(mapper.HoleEtikettendatenFuerEanUndFiliale(Server, "222", 5));
        }

        [Fact]
        public void EpapMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new EpapMapper();
            mapper.InitialisiereMapper(Db);
            var epap = new Epap { epap_mandant = 1, epap_key_fili = 5, epap_nummer = 1, epap_id = "ID", epap_adresse = "https://ep.invalid", epap_benutzer = "u", epap_passwort = "p", epap_editor = 7, epap_editdat = Datum };
            mapper.Speichere(Server, epap);
            epap.epap_adresse = "https://ep2.invalid";
            // Saving the same key again updates the row, so one record remains, holding the new
            // address.
            mapper.Speichere(Server, epap);

            Epap gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal(("https://ep2.invalid", 5, Datum), (gelesen.epap_adresse, gelesen.epap_key_fili, gelesen.epap_editdat));
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
            // A record with number 0 and no other fields set is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Epap { epap_mandant = 1, epap_nummer = 0 }));
        }

        [Fact]
        public void EpzaMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new EpzaMapper();
            mapper.InitialisiereMapper(Db);
            var epza = new Epza { epza_mandant = 1, epza_barcode_etikett = "ETI-1", epza_key_agru = 500, epza_key_aaus = 1, epza_pos_ref = 3, epza_key_fili = 5, epza_barcode_artikel = "111", epza_editor = 7, epza_editdat = Datum };
            mapper.Speichere(Server, epza);
            Epza gelesen = mapper.HoleAlle(Server).Single();
            gelesen.epza_key_fili = 6;
            mapper.Speichere(Server, gelesen);

            Assert.Equal((6, "111", (byte)3), (mapper.HoleAlle(Server).Single().epza_key_fili, mapper.HoleAlle(Server).Single().epza_barcode_artikel, mapper.HoleAlle(Server).Single().epza_pos_ref));
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Epza { epza_mandant = 1, epza_barcode_etikett = " " }));
        }

        [Fact]
        public void HoleFilialen_gibt_die_aktiven_Filialen_nach_Nummer()
        {
            // Branch keys 4 and 5 carry a delete date or a delete editor, key 6 belongs to client
            // 2, and key 1 has branch number 0.
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz, fili_deldat, fili_deleditor) VALUES " +
                "(1, 1, 0, 'Zentrale', NULL, NULL), (1, 2, 20, 'Nord', NULL, NULL), (1, 3, 10, 'Sued', NULL, NULL), (1, 4, 30, 'Alt', @p0, NULL), (1, 5, 40, 'Weg', NULL, 7), (2, 6, 5, 'Fremd', NULL, NULL)", Datum);
            var mapper = new LogFilialErmittlerMapper();
            mapper.InitialisiereMapper(Db);

            var filialen = mapper.HoleFilialen(Server);

            // Only Sued (10) and Nord (20) are expected, ordered by branch number; Zentrale, with
            // number 0, is left out as well.
            Assert.Equal(new[] { "Sued", "Nord" }, filialen.Select(f => f.FilialBezeichnung));
            Assert.Equal((3, 10m), (filialen[0].KeyFili, filialen[0].FilialNummer));
        }
    }
}
