/*
 * Runs table mappers through one shared routine of insert, update, read, key check and delete,
 * comparing a string concatenated from their fields. The remaining tests seed raw rows through Sql
 * and check mappers that derive values: the next sort position of the editor, the label sizes of a
 * variant and manually entered articles with their sizes and properties. EtikettengroessenMapper
 * and ManuelleArtikelMapper are called without InitialisiereMapper.
 */
using System;
using System.Globalization;
using System.Linq;
using ElvoNex.Tools.Datenbasis;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// FEDAS, shop, image, sort and import tables read and written through the base mapper.
    /// </summary>
    public class StammtabellenTests : DatenbankTest
    {
        /// <summary>
        /// Edit date that the FEDAS case reads back in sortable format.
        /// </summary>
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        /// <summary>
        /// Inserts the element, changes and saves it again (an update), reads it back, checks the
        /// key check and the validator, deletes it.
        /// </summary>
        private void _SpeichereAendereLiesLoesche<T>(DatenMapper<T> mapper, T element, Action<T> aendere, Func<T, string> wert, string erwartet, T ohneSchluessel)
            where T : class, IAbbildung, new()
        {
            // Each mapper is initialised before its first call.
            mapper.InitialisiereMapper(Db);
            mapper.Speichere(Server, element);
            aendere(element);
            // A second Speichere with the same key must update; an insert would make the Single
            // below fail.
            mapper.Speichere(Server, element);

            // Single also proves that the table holds no other row.
            T gelesen = mapper.HoleAlle(Server).Single();
            Assert.Equal(erwartet, wert(gelesen));
            // Reads are scoped by the Mandant of the server parameter, so mandant 2 sees nothing.
            Assert.Empty(mapper.HoleAlle(new ServerParameter { Mandant = 2 }));

            // A missing or blank key throws ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, ohneSchluessel));
            // A null element does not throw; it leaves an error in AktuelleFehlermeldungen.
            mapper.Speichere(Server, null);
            Assert.True(mapper.AktuelleFehlermeldungen.HatFehler());

            // Deletes through the object that was read back.
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleAlle(Server));
        }

        [Fact]
        public void Fedas_Shop_Bild_und_Importtabellen_speichern_aendern_lesen_loeschen()
        {
            // Only the description changes. The expected string joins fedas, the new description,
            // geschlecht 2 and editdat in 's' format, so editdat comes back as stored. A blank
            // fedas counts as a missing key.
            _SpeichereAendereLiesLoesche(new FgesMapper(),
                new Fges { fges_mandant = 1, fges_fedas = "123456", fges_bez = "Laufschuh", fges_geschlecht = 2, fges_editor = 7, fges_editdat = Datum },
                x => x.fges_bez = "Wanderschuh", x => x.fges_fedas + x.fges_bez + x.fges_geschlecht + x.fges_editdat.ToString("s"),
                "123456Wanderschuh22026-03-01T10:30:00", new Fges { fges_mandant = 1, fges_fedas = " " });

            // Mandant 0 counts as a missing key.
            _SpeichereAendereLiesLoesche(new FwgrMapper(),
                new Fwgr { fwgr_mandant = 1, fwgr_fedas = "123456", fwgr_warengrp = "100", fwgr_editdat = Datum },
                x => x.fwgr_warengrp = "200", x => x.fwgr_fedas + x.fwgr_warengrp, "123456200", new Fwgr { fwgr_mandant = 0, fwgr_fedas = "1" });

            // '2/50031;2neu' is aaus 2, '/', agru 500, bild_count 3, shop_list '1;2' and memo
            // 'neu'; aaus 0 counts as a missing key.
            _SpeichereAendereLiesLoesche(new ShagMapper(),
                new Shag { shag_key_aaus = 2, shag_key_agru = 500, shag_mandant = 1, shag_bild_count = 3, shag_shop_list = "1;2", shag_editdat = Datum },
                x => x.shag_memo = "neu", x => x.shag_key_aaus + "/" + x.shag_key_agru + x.shag_bild_count + x.shag_shop_list + x.shag_memo,
                "2/50031;2neu", new Shag { shag_key_aaus = 0, shag_mandant = 1 });

            // '4a.jpg5' is shop 4, the image name and the new rank 5.
            _SpeichereAendereLiesLoesche(new ShbiMapper(),
                new Shbi { shbi_bildnr = 1, shbi_key_aaus = 2, shbi_key_agru = 500, shbi_key_shop = 4, shbi_mandant = 1, shbi_rang = 1, shbi_bildname = "a.jpg", shbi_editdat = Datum },
                x => x.shbi_rang = 5, x => x.shbi_key_shop + x.shbi_bildname + x.shbi_rang, "4a.jpg5", new Shbi { shbi_bildnr = 1, shbi_key_aaus = 2, shbi_mandant = 1 });

            // The byte array is replaced, not merged, so the read gives 0,255,7.
            _SpeichereAendereLiesLoesche(new DkarMapper(),
                new Dkar { dkar_jobnr = 9, dkar_key_aaus = 2, dkar_mandant = 1, dkar_key_agru = 500, dkar_bild = new byte[] { 1, 2 }, dkar_editdat = Datum },
                x => x.dkar_bild = new byte[] { 0, 255, 7 }, x => x.dkar_jobnr + ":" + string.Join(",", x.dkar_bild), "9:0,255,7", new Dkar { dkar_key_aaus = 2 });

            // '8x44' is importnr 8, daten 'x' and bkor_nummer 44.
            _SpeichereAendereLiesLoesche(new ImdaMapper(),
                new Imda { imda_satznr = 1, imda_importnr = 8, imda_importtyp = 2, imda_mandant = 1, imda_daten = "x", imda_editdat = Datum },
                x => x.imda_bkor_nummer = 44, x => x.imda_importnr + x.imda_daten + x.imda_bkor_nummer, "8x44", new Imda { imda_importtyp = 0, imda_mandant = 1 });

            // '3T1' is fehler_nr 3, status 'T' and bearbeitet 1.
            _SpeichereAendereLiesLoesche(new ImprMapper(),
                new Impr { impr_fehler_nr = 3, impr_impexp_nr = 8, impr_typ = 1, impr_kasse = 1, impr_mandant = 1, impr_key_fili = 5, impr_status = "T", impr_datum = Datum },
                x => x.impr_bearbeitet = 1, x => x.impr_fehler_nr + x.impr_status + x.impr_bearbeitet, "3T1", new Impr { impr_kasse = 1, impr_mandant = 1 });
        }

        [Fact]
        public void FsorMapper_ermittelt_die_naechste_Position_des_Bearbeiters()
        {
            var mapper = new FsorMapper();
            mapper.InitialisiereMapper(Db);
            // With no rows the next position is 1.
            Assert.Equal(1, mapper.ErmittleNaechstePositionFuer(Server));

            // Positions 1 and 3 for editor 7 in mandant 1, plus rows of editor 8 and of mandant 2.
            Sql("INSERT dbo.fsor (fsor_mandant, fsor_editor, fsor_position, fsor_favorit, fsor_editdat) VALUES (1, 7, 1, 0, @p0), (1, 7, 3, 0, @p0), (1, 8, 9, 0, @p0), (2, 7, 20, 0, @p0)", Datum);
            // 4 is 3 + 1; the 9 of editor 8 and the 20 of mandant 2 are ignored.
            Assert.Equal(4, mapper.ErmittleNaechstePositionFuer(Server));
        }

        [Fact]
        public void HoleEtikettengroessen_gibt_Groessen_mit_EAN_oder_Bestand_und_ihre_Etiketten()
        {
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_gg, agru_key_lief) VALUES (1, 500, 'D', 3)");
            // Sizes 40, 41 and 42 under pos_ref 1 to 3.
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse, grps_druck) VALUES (1, 'D', 1, '40', '40'), (1, 'D', 2, '41', '41'), (1, 'D', 3, '42', '42')");
            // An EAN for variant 2 size 1; the variant-1 EAN for size 2 does not count for variant
            // 2.
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_key_lief, aean_pos_ref, aean_ean13, aean_originalgroesse) VALUES (1, 500, 2, 3, 1, '4001', '6.5'), (1, 500, 1, 3, 2, '4002', '7')");
            // A stock row for size 3 only.
            Sql("INSERT dbo.abes (abes_mandant, abes_key_agru, abes_key_aaus, abes_pos_ref) VALUES (1, 500, 2, 3)");
            Sql("INSERT dbo.aetg (aetg_mandant, aetg_key_agru, aetg_key_aaus, aetg_pos_ref, aetg_groesse_us, aetg_groesse_uk, aetg_groesse_eu) VALUES (1, 500, 2, 1, '7', '6', '40')");

            // Called without InitialisiereMapper.
            var groessen = new EtikettengroessenMapper().HoleEtikettengroessen(Server, 500, 2);

            // Size 2 has neither an EAN nor stock for variant 2 and is left out.
            Assert.Equal(new byte[] { 1, 3 }, groessen.Select(g => g.PosRef));
            var erste = groessen[0];
            // Size 1 has EAN 4001, original size 6.5, the three labels, no bookings and status
            // IstAktiv.
            Assert.Equal("1 40 6.5 4001 7 6 40 False IstAktiv", string.Join(" ", erste.Mandant, erste.Eingabe, erste.Original, erste.Barcode, erste.EtikettUs, erste.EtikettUk, erste.EtikettEu, erste.Buchungen, erste.Status));
            // Size 3 has no barcode; its stock row makes Buchungen true and the status IstNeu.
            Assert.Equal("42  True IstNeu", string.Join(" ", groessen[1].Druck, groessen[1].Barcode, groessen[1].Buchungen, groessen[1].Status));
        }

        [Fact]
        public void ManuelleArtikelMapper_ermittelt_Artikel_mit_ihren_Groessen()
        {
            Sql("INSERT dbo.mans (mans_mandant, mans_vertriebskundennr, mans_hauswaer) VALUES (1, 'K77', 'EUR')");
            // Season with saison 12, jzkz 2 and start Datum.
            Sql("INSERT dbo.sais (sais_mandant, sais_key_saison, sais_saison, sais_jzkz, sais_von) VALUES (1, 4, 12, 2, @p0)", Datum);
            // The rate is stored as 0.19 and reported as 19.
            Sql("INSERT dbo.mwst (mwst_mandant, mwst_key_mwkz, mwst_ab, mwst_proz) VALUES (1, 1, '2020-01-01 00:00:00', 0.19)");
            // Articles 500 and 700 are edited at Datum and 600 in 2020; 700 is marked
            // agru_edi_artikel.
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_key_lief, agru_key_saison, agru_key_mwkz, agru_fedas, agru_edi_artikel, agru_editdat) VALUES (1, 500, 3, 4, 1, '123456', 0, @p0), (1, 600, 3, 4, 1, 'alt', 0, '2020-01-01 00:00:00'), (1, 700, 3, 4, 1, 'edi', 1, @p0)", Datum);
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_bild_name) VALUES (1, 500, 1, 'L1', 'b1.jpg'), (1, 500, 2, 'L2', 'b2.jpg'), (1, 600, 1, 'L3', NULL), (1, 700, 1, 'L4', NULL)");
            Sql("INSERT dbo.aean (aean_mandant, aean_key_agru, aean_key_aaus, aean_key_lief, aean_pos_ref, aean_ean13, aean_originalgroesse) VALUES (1, 500, 1, 3, 2, '4002', '41'), (1, 500, 1, 3, 1, '4001', '40'), (1, 500, 2, 3, 1, '4003', '40'), (1, 600, 1, 3, 1, '4004', '40'), (1, 700, 1, 3, 1, '4005', '40')");
            // The only price is for article 500, variant 1, size 1.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_key_fili, arvk_pos_ref, arvk_ab, arvk_vk_soll) VALUES (1, 500, 1, 0, 1, '2020-01-01 00:00:00', 59.95)");

            // The cutoff is one day before Datum; called without InitialisiereMapper.
            var artikel = new ManuelleArtikelMapper().Ermittle(Server, Datum.AddDays(-1));

            // Only the two variants of article 500 come back; articles 600 and 700 give none.
            Assert.Equal(new[] { "b1.jpg", "b2.jpg" }, artikel.Select(a => a.Bildname));
            Assert.Equal("K77", artikel[0].KundenNr);
            // Sizes come in pos_ref order although inserted in reverse. Size 2 has no price and
            // gives 0. The currency comes from mans_hauswaer.
            Assert.Equal(new[] { "4001/40/59.95/EUR", "4002/41/0/EUR" }, artikel[0].Groessen.Select(g => g.Ean + "/" + g.Groesse + "/" + g.VkSoll.ToString(CultureInfo.InvariantCulture) + "/" + g.Waehrung));
            var eigenschaften = artikel[0].Eigenschaften.ToDictionary(e => e.Typ, e => e.Wert);
            // The values match agru_fedas, aaus_lianr, sais_saison 12, sais_jzkz 2, the year of
            // sais_von and the rate 0.19 as a percentage.
            Assert.Equal("123456 L1 12 2 2026 19", string.Join(" ", eigenschaften["GehorPzn1"], eigenschaften["Lianr"], eigenschaften["Ggruppe"], eigenschaften["Status"], eigenschaften["Liefersaison"], eigenschaften["Mwstsatz"]));
            // Variant 2 has one EAN and so one size.
            Assert.Single(artikel[1].Groessen);
        }
    }
}
