/*
 * Integration tests for the price campaign mappers: marketplace campaigns (mpak headers, mpap
 * positions, mppr prices) and price campaigns (pmak headers, pmap positions, pmvk prices). Data is
 * seeded with raw INSERTs through helper methods or saved through the mappers themselves. It is
 * then read back, summed, copied, taken over or deleted. Header deletes are soft: rows keep a
 * deldat and drop out of the header queries, and deleted headers still count for the next running
 * number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class PreismodulTests : DatenbankTest
    {
        /// <summary>
        /// Fixed timestamp used as edit date, soft-delete date and start date.
        /// </summary>
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        /// <summary>
        /// new() is the only constraint, so InitialisiereMapper is bound through dynamic at run
        /// time. A type without that method fails only when the test runs.
        /// </summary>
        private T _Mapper<T>() where T : new()
        {
            var mapper = new T();
            ((dynamic)mapper).InitialisiereMapper(Db);
            return mapper;
        }

        /// <summary>
        /// Inserts a header with status 1, editor 7 and every option flag set to 0. A deldat marks
        /// it as deleted.
        /// </summary>
        private void _Mpak(int key, int nummer, DateTime von, DateTime? bis, DateTime? deldat = null)
        {
            Sql("INSERT dbo.mpak (mpak_mandant, mpak_key_mpak, mpak_nummer, mpak_status, mpak_bez, mpak_von, mpak_bis, mpak_vk_aenderung, mpak_ohne_bestand_laden, mpak_alle_umsaetze_anzeigen, mpak_alle_marktplaetze_anzeigen, mpak_aktive_artikel_in_mapl, mpak_maxbestand, mpak_editor, mpak_editdat, mpak_deldat) "
                + "VALUES (1, @p0, @p1, 1, @p2, @p3, @p4, 0, 0, 0, 0, 0, 0, 7, @p5, @p6)", key, nummer, "Aktion " + key, von, bis, Datum, deldat);
        }

        /// <summary>
        /// Always writes into campaign 1 with variant 1 and pos_ref 1. The parameters give the
        /// article, marketplace, stock and the prices that the sums and the takeover work on.
        /// </summary>
        private void _Mpap(int keyMpap, int keyAgru, int keyMapl, decimal bestand, decimal ekBrutto, decimal ekNetto, decimal vkSoll, decimal vkRedu, decimal vkMp, decimal vkNeu, DateTime? weggefallen = null)
        {
            Sql("INSERT dbo.mpap (mpap_mandant, mpap_key_mpak, mpap_key_mpap, mpap_key_agru, mpap_key_aaus, mpap_pos_ref, mpap_key_mapl, mpap_bestand, mpap_ek_brutto, mpap_ek_netto, mpap_vk_soll, mpap_vk_redu, mpap_vk_mp, mpap_vk_neu, mpap_weggefallen_am, mpap_editor, mpap_editdat) "
                + "VALUES (1, 1, @p0, @p1, 1, 1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, 7, @p11)", keyMpap, keyAgru, keyMapl, bestand, ekBrutto, ekNetto, vkSoll, vkRedu, vkMp, vkNeu, weggefallen, Datum);
        }

        /// <summary>
        /// The article numbers of 100, 101 and 102 sort in the opposite order to their keys, and
        /// 102 carries agru_deldat. One supplier and marketplace 1 supply the joined texts.
        /// </summary>
        private void _Artikel()
        {
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_key_lief, agru_deldat) VALUES (1, 100, 'A-200', 9, NULL), (1, 101, 'A-100', 9, NULL), (1, 102, 'A-050', 9, @p0)", Datum);
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_bild_name) VALUES (1, 100, 1, 'a.jpg'), (1, 101, 1, 'b.jpg'), (1, 102, 1, 'c.jpg')");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 9, 77, 'Hersteller')");
            Sql("INSERT dbo.mapl (mapl_mandant, mapl_key_mapl, mapl_bezeichnung) VALUES (1, 1, 'Shop')");
        }

        [Fact]
        public void MpaPreismodulArtikel_liest_Positionen_seitenweise_einzeln_und_nach_Filter()
        {
            _Artikel();
            _Mpap(1, 100, 1, 2, 20, 18, 50, 0, 45, 40);
            _Mpap(2, 101, 1, 3, 10, 8, 30, 25, 0, 0);
            _Mpap(3, 102, 1, 1, 10, 8, 30, 0, 0, 0);
            var fergs = new List<Ferg> { new Ferg { ferg_listenreferenz = 1 }, new Ferg { ferg_listenreferenz = 7 }, new Ferg { ferg_listenreferenz = 22 }, new Ferg { ferg_listenreferenz = 23 } };
            var mapper = _Mapper<MpaPreismodulArtikelMapper>();

            // The request returns one row: article 100 with its joined article number, supplier,
            // marketplace and image.
            var seite = mapper.HoleMpaPreismodulArtikelFuer(Server, fergs, null, 1, 1, 1, true).Single();
            Assert.Equal(new object[] { 100, "A-200", "Hersteller", "Shop", 2m, "a.jpg" }, new object[] { seite.mpap_key_agru, seite.agru_anr, seite.lief_kurz, seite.mapl_bezeichnung, seite.mpap_bestand, seite.aaus_bild_name });
            // ORDER BY agru_anr puts A-100 before A-200. Article 102 is missing because its agru
            // row carries a deldat.
            Assert.Equal(new[] { "A-100", "A-200" }, mapper.HoleMpaPreismodulArtikelFuer(Server, fergs, "ORDER BY agru_anr", 1, 0, 10, false).Select(x => x.agru_anr));

            // The single-article call returns position 2 of article 101 with stock 3.
            var einzeln = mapper.HoleMpaPreismodulArtikelFuer(Server, fergs, "ORDER BY agru_anr", 1, 101).Single();
            Assert.Equal(3m, einzeln.mpap_bestand);
            // Article 102 yields nothing through this call either.
            Assert.Empty(mapper.HoleMpaPreismodulArtikelFuer(Server, fergs, null, 1, 102));

            // The filter query still returns position 3 of the deleted article 102.
            var gefiltert = mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "mpap_key_agru", Operator = Operator.Gleich, Wert = 102 } });
            Assert.Equal(3, gefiltert.Single().mpap_key_mpap);
        }

        [Fact]
        public void HolePreismodulArtikelSumme_summiert_eine_Aktion_mit_einem_Marktplatz()
        {
            // No article rows are seeded; the sums come from mpap alone.
            _Mpap(1, 100, 1, 2, 20, 18, 50, 0, 45, 40);
            _Mpap(2, 101, 1, 3, 10, 8, 30, 25, 0, 0);

            var summe = _Mapper<MpaPreismodulArtikelMapper>().HolePreismodulArtikelSumme(Server, 1, KalkulationsBerechnungsart.FaktorBrutto).Single();

            // Both positions use marketplace 1.
            Assert.True(summe.IstEinzelnerMarktplatzAusgewaehlt);
            // Values are weighted by stock: ek_brutto 2*20 + 3*10 = 70, ek_netto 2*18 + 3*8 = 60,
            // vk_soll 2*50 + 3*30 = 190 and vk_redu 3*25 = 75. The current price is vk_redu, or
            // vk_soll when that is zero: 2*50 + 3*25 = 175. A zero marketplace or new price gives
            // the current 25: vk_mp 2*45 + 3*25 = 165 and vk_neu 2*40 + 3*25 = 155. The losses are
            // 175 - 165, 175 - 155 and 165 - 155.
            Assert.Equal(new[] { 2m, 2m, 5m, 70m, 60m, 175m, 190m, 75m, 165m, 155m, 10m, 20m, 10m, 5.5m, 2m },
                new[] { summe.AnzahlPositionenInMpap, summe.artikel_summe, summe.mpap_bestand, summe.mpap_ek_brutto, summe.mpap_ek_netto, summe.mpap_vk_akt_summe, summe.mpap_vk_soll,
                        summe.mpap_vk_redu, summe.mpap_vk_mp, summe.mpap_vk_neu, summe.preisverlust_vkAkt_zu_vkMp, summe.preisverlust_vkAkt_zu_VkNeu, summe.preisverlust_vkMp_zu_vkNeu,
                        summe.mpap_kalkulation, summe.mpap_neu_kalkulation });
        }

        [Fact]
        public void MpakMapper_speichert_liest_und_loescht_weich()
        {
            var mapper = _Mapper<MpakMapper>();
            var aktion = new Mpak { mpak_mandant = 1, mpak_key_mpak = 4, mpak_nummer = 2, mpak_bez = "Sommer", mpak_von = Datum, mpak_editor = 7, mpak_editdat = Datum };
            // The first save inserts; the second, after the rename, updates the same header.
            mapper.Speichere(Server, aktion);
            aktion.mpak_bez = "Herbst";
            mapper.Speichere(Server, aktion);

            Mpak gelesen = mapper.HoleKopfFuer(Server, 4);
            // mpak_bis was never set and reads back null. A freshly read header has status
            // Original.
            Assert.Equal(new object[] { "Herbst", Datum, null, ElementStatus.Original }, new object[] { gelesen.mpak_bez, gelesen.mpak_von, gelesen.mpak_bis, gelesen.Status });
            // The next number is the highest mpak_nummer, 2, plus 1.
            Assert.Equal(3, mapper.ErmittleNaechsteLaufendeNummer(Server));

            gelesen.mpak_deleditor = 9;
            // The header no longer reads back, but its row stays with a deldat, and 9 is found in
            // mpak_editor.
            mapper.Loesche(Server, gelesen);
            Assert.Null(mapper.HoleKopfFuer(Server, 4));
            Assert.Equal(9, Convert.ToInt32(Wert("SELECT mpak_editor FROM dbo.mpak WHERE mpak_key_mpak = 4 AND mpak_deldat IS NOT NULL")));
            // The deleted header still counts, so the next number stays 3.
            Assert.Equal(3, mapper.ErmittleNaechsteLaufendeNummer(Server));
            // A header with nothing but a key set is rejected.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Mpak { mpak_key_mpak = 5 }));
        }

        [Fact]
        public void MpakMapper_trennt_abgelaufene_von_laufenden_Aktionen()
        {
            DateTime heute = DateTime.Today;
            // Header 1 ended ten days ago, header 2 runs until five days from now, header 3 has no
            // end, and header 4 is expired and soft deleted.
            _Mpak(1, 1, heute.AddDays(-20), heute.AddDays(-10));
            _Mpak(2, 2, heute.AddDays(-5), heute.AddDays(5));
            _Mpak(3, 3, heute.AddDays(-5), null);
            _Mpak(4, 4, heute.AddDays(-20), heute.AddDays(-1), Datum);
            var mapper = _Mapper<MpakMapper>();

            // Lists sort by number descending and leave out the deleted header 4.
            Assert.Equal(new[] { 3, 2, 1 }, mapper.HoleAlleAktionen(Server).Select(x => x.mpak_nummer));
            // A missing end date counts as not expired.
            Assert.Equal(new[] { 3, 2 }, mapper.HoleAlleNichtAbgelaufendenAktionen(Server).Select(x => x.mpak_nummer));
            // Header 4 is expired too but stays out because it is deleted.
            Assert.Equal(new[] { 1 }, mapper.HoleAlleAbgelaufendenAktionen(Server).Select(x => x.mpak_nummer));
        }

        [Fact]
        public void AktualisiereMarktplatzPreise_ersetzt_geaenderte_und_weggefallene_Preise()
        {
            DateTime heute = DateTime.Today;
            // Campaign 1 runs now. Campaign 2 starts in three days and has no positions, since
            // _Mpap always writes into campaign 1.
            _Mpak(1, 1, heute.AddDays(-1), heute.AddDays(10));
            _Mpak(2, 2, heute.AddDays(3), null);
            // On marketplace 1, article 100 gets a new price of 20 where mppr holds 22. On
            // marketplace 2, its new price equals the marketplace price of 30. Article 101 has
            // dropped out.
            _Mpap(1, 100, 1, 1, 0, 0, 0, 0, 25, 20);
            _Mpap(2, 100, 2, 1, 0, 0, 0, 0, 30, 30);
            _Mpap(3, 101, 1, 1, 0, 0, 0, 0, 15, 15, Datum);
            Sql("INSERT dbo.mppr (mppr_mandant, mppr_key_mpak, mppr_key_agru, mppr_key_aaus, mppr_key_mapl, mppr_vk_preis, mppr_ab, mppr_editor, mppr_editdat) VALUES (1, 1, 100, 1, 1, 22, @p0, 7, @p0), (1, 1, 101, 1, 1, 15, @p0, 7, @p0)", Datum);
            var mapper = _Mapper<MpprMapper>();
            var uebernahme = new DateTime(2026, 3, 2);

            // Both takeovers must report no errors.
            Assert.False(mapper.AktualisiereMarktplatzPreise(Server, new Mpak { mpak_key_mpak = 1, mpak_status = 3, mpak_uebernahmedatum = uebernahme, mpak_bis = heute.AddDays(10) }).HatFehler());
            Assert.False(mapper.AktualisiereMarktplatzPreise(Server, new Mpak { mpak_key_mpak = 2, mpak_status = 3, mpak_uebernahmedatum = uebernahme }).HatFehler());

            var aktuell = mapper.HoleAlle(Server).Single();
            // The only live price is the new 20 on marketplace 1, valid from today rather than
            // from the takeover date, until the campaign end. No row is written for marketplace 2,
            // where vk_neu equals vk_mp.
            Assert.Equal(new object[] { 100, 1, 20m, heute, heute.AddDays(10), (short)7 }, new object[] { aktuell.mppr_key_agru, aktuell.mppr_key_mapl, aktuell.mppr_vk_preis, aktuell.mppr_ab, aktuell.mppr_bis, aktuell.mppr_anlageeditor });
            // The replaced 22 and the 15 of the dropped article are soft deleted with deleditor 7.
            Assert.Equal(2, Wert("SELECT COUNT(*) FROM dbo.mppr WHERE mppr_deldat IS NOT NULL AND mppr_deleditor = 7"));
            // Campaign 1 ends in status 3 with the given takeover date and a window from today to
            // its end date.
            Assert.Equal(new object[] { 3, uebernahme, heute, heute.AddDays(10) }, _Uebernahme(1));
            // Campaign 2 ends in status 5 with no takeover date and no window.
            Assert.Equal(new object[] { 5, null, null, null }, _Uebernahme(2));
        }

        /// <summary>
        /// Reads the header back through a fresh mapper and returns status, takeover date and
        /// window in the order the assertions expect.
        /// </summary>
        private object[] _Uebernahme(int keyMpak)
        {
            Mpak kopf = _Mapper<MpakMapper>().HoleKopfFuer(Server, keyMpak);
            return new object[] { (int)kopf.mpak_status, kopf.mpak_uebernahmedatum, kopf.mpak_uebernahme_von, kopf.mpak_uebernahme_bis };
        }

        [Fact]
        public void HoleGueltigePreiseFuerAlleMarktplaetze_gibt_den_gueltigen_Preis_je_Marktplatz()
        {
            DateTime heute = DateTime.Today;
            // Marketplace 1 has two rows valid today: 10 with no end and 11 ending in two days.
            // The marketplace 2 row is deleted, the marketplace 3 row starts in two days, and the
            // marketplace 4 row belongs to aaus 2.
            Sql("INSERT dbo.mppr (mppr_mandant, mppr_key_mpak, mppr_key_agru, mppr_key_aaus, mppr_key_mapl, mppr_vk_preis, mppr_ab, mppr_bis, mppr_deldat, mppr_editor, mppr_editdat) VALUES "
                + "(1, 1, 100, 1, 1, 10, @p0, NULL, NULL, 7, @p0), (1, 2, 100, 1, 1, 11, @p0, @p1, NULL, 7, @p0), (1, 1, 100, 1, 2, 12, @p0, NULL, @p0, 7, @p0), "
                + "(1, 1, 100, 1, 3, 13, @p1, NULL, NULL, 7, @p0), (1, 1, 100, 2, 4, 14, @p0, NULL, NULL, 7, @p0)", heute.AddDays(-3), heute.AddDays(2));

            var preise = _Mapper<MpprMapper>().HoleGueltigePreiseFuerAlleMarktplaetze(Server, 100, 1);

            // Only marketplace 1 comes back, with the price 11, so the query picks one price per
            // marketplace and filters out the other rows.
            Assert.Equal(new[] { "1:11" }, preise.Select(x => x.mppr_key_mapl + ":" + x.mppr_vk_preis.ToString("0")));
        }

        [Fact]
        public void HoleArtikellistenFuer_liest_die_Artikel_einer_Preisaktion_mit_altem_Preis_und_Bestand()
        {
            // Campaign 1 starts on 10 January and carries the memo that comes back as Bemerkung.
            Sql("INSERT dbo.pmak (pmak_mandant, pmak_key_pmak, pmak_status, pmak_nummer, pmak_von, pmak_memo, pmak_vk_aenderung, pmak_deaktivierte_laden, pmak_ohne_bestand_laden, pmak_editor, pmak_editdat, pmak_filipreise_anlegen, pmak_alle_umsaetze_anzeigen, pmak_artikelanzeige_gruppierung, pmak_taeglich) "
                + "VALUES (1, 1, 1, 1, @p0, 'Notiz', 0, 0, 0, 7, @p0, 0, 0, 0, 0)", new DateTime(2026, 1, 10));
            // Positions 1 and 2 are live. Position 3, article 100 with pos_ref 3, is deleted.
            Sql("INSERT dbo.pmap (pmap_mandant, pmap_key_pmak, pmap_key_pmap, pmap_key_agru, pmap_key_aaus, pmap_pos_ref, pmap_editor, pmap_editdat, pmap_vk_neu, pmap_kalkulation_neu, pmap_deldat, pmap_key_fili, pmap_reduziert, pmap_vk_soll_start) "
                + "VALUES (1, 1, 1, 100, 1, 2, 7, @p0, 19.99, 2, NULL, 3, 0, 0), (1, 1, 2, 101, 1, 2, 7, @p0, 9.99, 2, NULL, 3, 0, 0), (1, 1, 3, 100, 1, 3, 7, @p0, 5, 2, @p0, 3, 0, 0)", Datum);
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_matchcode, agru_gg, agru_key_lief, agru_key_saison, agru_warengrp) VALUES (1, 100, 'A-100', 555, 1, 9, 4, 'WG1'), (1, 101, 'B-100', 556, 1, 8, 4, 'WG1')");
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_farbe) VALUES (1, 100, 1, 'L-1', 'rot'), (1, 101, 1, 'L-2', NULL)");
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 3, 12, 'Mitte')");
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 9, 77, 'Alpha'), (1, 8, 78, 'Beta')");
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_druck) VALUES (1, 1, 2, '42')");
            Sql("INSERT dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 'rot', 'Rot')");
            Sql("INSERT dbo.wgru (wgru_mandant, wgru_warengrp, wgru_bez) VALUES (1, 'WG1', 'Schuhe')");
            Sql("INSERT dbo.sais (sais_mandant, sais_key_saison, sais_saison, sais_jzkz, sais_bez) VALUES (1, 4, 2, 1, 'Sommer')");
            Sql("INSERT dbo.arek (arek_mandant, arek_key_agru, arek_key_aaus, arek_pos_ref, arek_ab) VALUES (1, 100, 1, 2, @p0), (1, 100, 1, 2, @p1), (1, 101, 1, 4, @p0), (1, 101, 1, 2, @p1)", new DateTime(2026, 1, 1), new DateTime(2026, 2, 1));
            // For article 100, branch 0 and branch 3 have prices of 29.99 and 27.99 from 1
            // January, and branch 3 has 24.99 from 1 February. Article 101 has only 18, for
            // pos_ref 4.
            Sql("INSERT dbo.arvk (arvk_mandant, arvk_key_agru, arvk_key_aaus, arvk_pos_ref, arvk_key_fili, arvk_ab, arvk_vk_akt) VALUES (1, 100, 1, 2, 0, @p0, 29.99), (1, 100, 1, 2, 3, @p0, 27.99), (1, 100, 1, 2, 3, @p1, 24.99), (1, 101, 1, 4, 0, @p0, 18)", new DateTime(2026, 1, 1), new DateTime(2026, 2, 1));
            Sql("INSERT dbo.abes (abes_mandant, abes_key_agru, abes_key_aaus, abes_key_fili, abes_pos_ref, abes_m_bestand) VALUES (1, 100, 1, 3, 2, 4)");
            var mapper = _Mapper<PmaArtikellisteReportMapper>();

            // The order clause is passed as text and sorts supplier Beta before Alpha.
            var liste = mapper.HoleArtikellistenFuer(Server, 1, "ORDER BY lief_kurz DESC, agru_anr");

            // The deleted position 3 is not listed.
            Assert.Equal(new[] { "B-100", "A-100" }, liste.Select(x => x.ArtikelNr));
            PmaArtikellisteReportPosition a = liste[1];
            // AlterPreis is 27.99: the branch-3 price beats the branch-0 price of 29.99, and 24.99
            // only starts on 1 February, after the campaign start of 10 January. Menge 4 comes
            // from abes, FarbBez from farb and SaisonBez from sais.
            Assert.Equal(new object[] { 555, "L-1", "Notiz", 77, "Alpha", 12, "Mitte", 27.99m, 19.99m, 4, "Rot", (byte)2, "Sommer", "WG1", 1, ElementStatus.NichtBearbeitet },
                new object[] { a.IdentNr, a.LiefArtikelNr, a.Bemerkung, a.LieferantenNr, a.Lieferant, a.FilialNr, a.Filiale, a.AlterPreis, a.NeuerPreis, a.Menge, a.FarbBez, a.Saison, a.SaisonBez, a.Warengruppe, a.LaufendeNr, a.Status });
            // B-100 has no abes row, so Menge is 0.
            Assert.Equal(new object[] { 18m, 0 }, new object[] { liste[0].AlterPreis, liste[0].Menge });
            // An order clause that carries a second statement is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => mapper.HoleArtikellistenFuer(Server, 1, "ORDER BY agru_anr; DELETE FROM dbo.pmap"));
        }

        /// <summary>
        /// Builds a header with editor 7 and the fixed edit date. Callers set key, number, period
        /// and an optional action code.
        /// </summary>
        private Pmak _Pmak(int key, int nummer, DateTime von, DateTime? bis, int? aktionscode = null) => new Pmak
        {
            pmak_mandant = 1, pmak_key_pmak = key, pmak_nummer = nummer, pmak_bez = "Preisaktion " + key, pmak_von = von, pmak_bis = bis, pmak_aktionscode = aktionscode, pmak_editor = 7, pmak_editdat = Datum
        };

        [Fact]
        public void PmakMapper_speichert_liest_und_loescht_weich()
        {
            Sql("INSERT dbo.acod (acod_mandant, acod_aktionscode, acod_bez) VALUES (1, 5, 'Saisonende')");
            var mapper = _Mapper<PmakMapper>();
            // Number 6 with action code 5, whose acod text is read back as Aktionsgrund.
            Pmak kopf = _Pmak(1, 6, Datum, null, 5);
            mapper.Speichere(Server, kopf);
            kopf.pmak_memo = "geprueft";
            mapper.Speichere(Server, kopf);

            Pmak gelesen = mapper.HoleKopfFuer(Server, 1).Single();
            // A header read from the database has status Unveraendert.
            Assert.Equal(new object[] { "geprueft", "Saisonende", Datum, ElementStatus.Unveraendert }, new object[] { gelesen.pmak_memo, gelesen.Aktionsgrund, gelesen.pmak_von, gelesen.Status });
            // 6 + 1 = 7.
            Assert.Equal(7, mapper.ErmittleNaechsteLaufendeNummer(Server));

            gelesen.pmak_deleditor = 9;
            // HoleKopfFuer no longer finds the header, but its row keeps a deldat and
            // pmak_deleditor 9.
            mapper.Loesche(Server, gelesen);
            Assert.Empty(mapper.HoleKopfFuer(Server, 1));
            Assert.Equal(9, Convert.ToInt32(Wert("SELECT pmak_deleditor FROM dbo.pmak WHERE pmak_key_pmak = 1 AND pmak_deldat IS NOT NULL")));
            // The deleted header still counts for the next number.
            Assert.Equal(7, mapper.ErmittleNaechsteLaufendeNummer(Server));
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Pmak { pmak_key_pmak = 2 }));
        }

        [Fact]
        public void PmakMapper_trennt_abgelaufene_von_laufenden_Kopfdaten()
        {
            DateTime heute = DateTime.Today;
            var mapper = _Mapper<PmakMapper>();
            mapper.Speichere(Server, _Pmak(1, 1, heute.AddDays(-20), heute.AddDays(-10)));
            mapper.Speichere(Server, _Pmak(2, 2, heute.AddDays(-5), heute.AddDays(5)));
            mapper.Speichere(Server, _Pmak(3, 3, heute.AddDays(-5), null));
            Pmak geloescht = _Pmak(4, 4, heute.AddDays(-20), heute.AddDays(-1));
            // Saving a header whose deldat is already set stores it as deleted.
            geloescht.pmak_deldat = Datum;
            mapper.Speichere(Server, geloescht);

            // Sorted by number descending without the deleted header 4; a header with no end
            // counts as running.
            Assert.Equal(new[] { 3, 2, 1 }, mapper.HoleAlleKopfdaten(Server).Select(x => x.pmak_nummer));
            Assert.Equal(new[] { 3, 2 }, mapper.HoleAlleNichtAbgelaufendenKopfdaten(Server).Select(x => x.pmak_nummer));
            Assert.Equal(new[] { 1 }, mapper.HoleAlleAbgelaufendenKopfdaten(Server).Select(x => x.pmak_nummer));
        }

        /// <summary>
        /// Position for article 100, variant 1, pos_ref 2 at branch 3 with editor 3. Only campaign,
        /// key and new price vary.
        /// </summary>
        private Pmap _Pmap(int keyPmak, int keyPmap, decimal vkNeu) => new Pmap
        {
            pmap_mandant = 1, pmap_key_pmak = keyPmak, pmap_key_pmap = keyPmap, pmap_key_agru = 100, pmap_key_aaus = 1, pmap_pos_ref = 2, pmap_editor = 3, pmap_editdat = Datum,
            pmap_vk_neu = vkNeu, pmap_kalkulation_neu = 2.5m, pmap_key_fili = 3, pmap_reduziert = true, pmap_vk_soll_start = 30
        };

        [Fact]
        public void PmapMapper_speichert_liest_loescht_und_ermittelt_den_hoechsten_Schluessel()
        {
            var mapper = _Mapper<PmapMapper>();
            Pmap position = _Pmap(1, 4, 19.99m);
            mapper.Speichere(Server, position);
            mapper.Speichere(Server, _Pmap(1, 9, 9.99m));
            mapper.Speichere(Server, _Pmap(2, 12, 5m));
            position.pmap_vk_neu = 17.5m;
            // Updates position 4 instead of inserting it again.
            mapper.Speichere(Server, position);

            Pmap gelesen = mapper.HoleAlle(Server).Single(x => x.pmap_key_pmap == 4);
            Assert.Equal(new object[] { 17.5m, 2.5m, 3, true, 30m, Datum, null }, new object[] { gelesen.pmap_vk_neu, gelesen.pmap_kalkulation_neu, gelesen.pmap_key_fili, gelesen.pmap_reduziert, gelesen.pmap_vk_soll_start, gelesen.pmap_editdat, gelesen.pmap_deldat });
            // The highest key in campaign 1 is 9; key 12 belongs to campaign 2.
            Assert.Equal(9, mapper.ErmittleMaxKeyPmap(Server, new Pmak { pmak_key_pmak = 1 }));
            // A campaign without positions gives 0.
            Assert.Equal(0, mapper.ErmittleMaxKeyPmap(Server, new Pmak { pmak_key_pmak = 3 }));

            mapper.Loesche(Server, gelesen);
            // Only positions 9 and 12 remain.
            Assert.Equal(new[] { 9, 12 }, mapper.HoleAlle(Server).Select(x => x.pmap_key_pmap).OrderBy(x => x));
            // A null header raises InvalidDataException.
            Assert.Throws<InvalidDataException>(() => mapper.ErmittleMaxKeyPmap(Server, null));
        }

        [Fact]
        public void KopierePositionen_kopiert_die_aktiven_Positionen_in_eine_andere_Aktion()
        {
            var mapper = _Mapper<PmapMapper>();
            mapper.Speichere(Server, _Pmap(1, 1, 19.99m));
            Pmap geloescht = _Pmap(1, 2, 9.99m);
            geloescht.pmap_deldat = Datum;
            mapper.Speichere(Server, geloescht);

            // Copies campaign 1 into campaign 5 and skips the deleted position 2.
            Assert.False(mapper.KopierePositionen(Server, 1, 5).HatFehler());

            Pmap kopie = mapper.HoleAlle(Server).Single(x => x.pmap_key_pmak == 5);
            // The copy keeps key, price, reduction flag, start price and branch, but it has editor
            // 7 instead of the source's 3.
            Assert.Equal(new object[] { 1, 19.99m, (short)7, true, 30m, 3 }, new object[] { kopie.pmap_key_pmap, kopie.pmap_vk_neu, kopie.pmap_editor, kopie.pmap_reduziert, kopie.pmap_vk_soll_start, kopie.pmap_key_fili });
            // The edit date is set anew when the copy is made.
            Assert.True(kopie.pmap_editdat > Datum);
        }

        [Fact]
        public void PmvkMapper_fuegt_ein_aendert_liest_und_loescht()
        {
            var mapper = _Mapper<PmvkMapper>();
            var preis = new Pmvk
            {
                pmvk_mandant = 1, pmvk_key_pmak = 1, pmvk_key_pmap = 2, pmvk_key_pmvk = 1, pmvk_key_agru = 100, pmvk_key_aaus = 1, pmvk_pos_ref = 2, pmvk_key_fili = 3,
                pmvk_ab = Datum, pmvk_vk_akt = 19.99m, pmvk_kalkulation = 2.1m, pmvk_anlageeditor = 7, pmvk_anlagedatum = Datum, pmvk_editor = 7, pmvk_editdat = Datum, pmvk_taeglich = true
            };
            // The first save inserts; after vk_akt changes, the second save updates the same
            // price.
            mapper.Speichere(Server, preis);
            preis.pmvk_vk_akt = 18.5m;
            mapper.Speichere(Server, preis);

            Pmvk gelesen = mapper.HoleAlle(Server).Single();
            // pmvk_bis stays null, and the row read back has status NichtBearbeitet.
            Assert.Equal(new object[] { 18.5m, 2.1m, Datum, null, true, ElementStatus.NichtBearbeitet }, new object[] { gelesen.pmvk_vk_akt, gelesen.pmvk_kalkulation, gelesen.pmvk_ab, gelesen.pmvk_bis, gelesen.pmvk_taeglich, gelesen.Status });

            mapper.Loesche(Server, gelesen);
            // The delete leaves no pmvk row.
            Assert.Empty(mapper.HoleAlle(Server));
        }
    }
}
