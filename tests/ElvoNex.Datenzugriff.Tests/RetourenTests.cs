/*
 * Checks the return mappers against a test database. Each test seeds rows through Sql, mostly with
 * the shared _Positionen and _Adressen helpers, and initialises a mapper with Db. It then calls
 * the mapper with Server and compares either the returned objects or values queried back with
 * Wert. Readers are checked for the values they join from supplier, article, size, stock, address
 * and text tables. Writers are checked for the columns they change, the rows they leave alone and
 * the error object or exception they give for unknown keys and empty lists.
 * RetourenUebersichtMapper needs AktualisiereSqlStatements after InitialisiereMapper, and again
 * after MitBild changes, before its queries reflect that setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// Db, Server, Sql and Wert used throughout come from DatenbankTest.
    /// </summary>
    public class RetourenTests : DatenbankTest
    {
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        /// <summary>
        /// Runs InitialisiereMapper and hands back the same instance, so a mapper can be created,
        /// initialised and called in one expression; the constraint limits it to mappers of
        /// RetourePosition.
        /// </summary>
        private T _Mapper<T>(T mapper) where T : IDatenMapper<RetourePosition>
        {
            mapper.InitialisiereMapper(Db);
            return mapper;
        }

        /// <summary>
        /// Return position 1 (supplier 20, article 100/1 of manufacturer 30, customer 50) and 2;
        /// article 100 has a second variant.
        /// </summary>
        private void _Positionen()
        {
            // Both positions share retourennummer 'R-1', supplier 20, article 100/1, customer 50,
            // branch 5 and pos_ref 2. They differ in status_kunde (0/1), status_lieferant (0/5),
            // rvwp_key_wo (4/NULL) and rvwp_retoure (1/0), which the update and status tests rely
            // on.
            Sql(@"INSERT dbo.rvwp (rvwp_mandant, rvwp_key_rvwp, rvwp_retourenart, rvwp_key_lief, rvwp_key_agru, rvwp_key_aaus, rvwp_key_kund, rvwp_key_fili,
                  rvwp_pos_ref, rvwp_menge, rvwp_ek_netto, rvwp_reparatur, rvwp_sonstiges1, rvwp_sonstiges2, rvwp_versandkosten, rvwp_adre_ansart,
                  rvwp_status_kunde, rvwp_status_lieferant, rvwp_retourennummer, rvwp_bemerkung, rvwp_key_wo, rvwp_anlagedatum, rvwp_editdat, rvwp_retoure)
                  VALUES (1, 1, 1, 20, 100, 1, 50, 5, 2, 2, 10, 1, 0.5, 0, 2, 1, 0, 0, 'R-1', 'alt', 4, @p0, @p0, 1),
                         (1, 2, 2, 20, 100, 1, 50, 5, 2, 1, 8, 0, 0, 0, 0, 1, 1, 5, 'R-1', 'zwei', NULL, @p0, @p0, 0)", Datum);
            // agru_gg 7 links to the grps row below; agru_key_lief 30 and agru_key_herst 20 link
            // to the lief rows.
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_gg, agru_key_lief, agru_key_herst, agru_key_mwkz) VALUES (1, 100, 'A-100', 'Stiefel', 7, 30, 20, 1)");
            // Variant 1 has an empty aaus_lianr next to aaus_herst_anr 'H-9'. Variant 2 means a
            // join on the article key alone would double rows, which the Single calls would catch.
            Sql("INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_herst_anr, aaus_lief_ausf) VALUES (1, 100, 1, '', 'H-9', 'blau'), (1, 100, 2, 'LI-800-2', 'H-8', 'rot')");
            // Size group 7 with pos_ref 2 gives the '42' expected as groesse for the positions.
            Sql("INSERT dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse, grps_druck) VALUES (1, 7, 2, '42', '42')");
            // Key 30 carries the return conditions, key 50 equals the customer key and key 20 the
            // rvwp supplier; the readers are told apart by lief_kurz.
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz, lief_retouren_konditionen) VALUES (1, 30, 300, 'Hersteller', 'frei Haus'), (1, 50, 500, 'Kundenlief', NULL), (1, 20, 200, 'Lieferant', NULL)");
            Sql("INSERT dbo.kund (kund_mandant, kund_key_kund, kund_kund) VALUES (1, 50, 4711)");
            // Stock for the same article, variant and size in branches 5 and 6. The expected
            // bestand 6 equals 3 + 1 + 2 + 0, the sum of stock and transfer over both branches.
            Sql("INSERT dbo.abes (abes_mandant, abes_key_agru, abes_key_aaus, abes_pos_ref, abes_key_fili, abes_m_bestand, abes_m_transfer) VALUES (1, 100, 1, 2, 5, 3, 1), (1, 100, 1, 2, 6, 2, 0)");
        }

        private void _Adressen(string tabelle, string name)
        {
            Sql("INSERT dbo." + tabelle + " (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_anre, adre_name1, adre_strasse, adre_plz, adre_ort) VALUES (1, 50, 2, 1, 1, @p0, 'Weg 1', '12345', 'Ort')", name);
        }

        [Fact]
        public void RetourePositionMapper_liest_Positionen_mit_Lieferant_Kunde_und_Adresse_auch_verschluesselt()
        {
            _Positionen();
            _Adressen("adre", "Klar");
            _Adressen("adrek", "Entschluesselt");

            // Single fails if the joins to the two stock rows or the second variant multiply
            // position 1.
            var position = _Mapper(new RetourePositionMapper()).HoleAlleFuerFilter(Server, new List<Filterkriterium>
            {
                new Filterkriterium { Tabellenfeld = "rvwp_key_rvwp", Operator = Operator.Gleich, Wert = 1 }
            }).Single();
            // The address supplier resolves to lief key 50, while artikel_lief_kurz and the
            // conditions come from lief 30, the article's agru_key_lief, not from rvwp_key_lief
            // 20.
            Assert.Equal("Kundenlief", position.adresse_lief_kurz);
            Assert.Equal(500m, position.adresse_lief_lief);
            Assert.Equal("Hersteller", position.artikel_lief_kurz);
            Assert.Equal("frei Haus", position.lief_retouren_konditionen);
            Assert.Equal(4711m, position.kund_kund);
            // The plain mapper takes the name from adre.
            Assert.Equal("Klar", position.adre_name1);
            Assert.Equal("42", position.groesse);
            Assert.Equal(6m, position.bestand);
            Assert.Equal(27m, position.Retourenwert);

            // Without a filter the encrypted variant returns both positions, each with the name
            // from adrek.
            var verschluesselt = _Mapper(new RetourePositionEncMapper()).HoleAlle(Server);
            Assert.Equal(2, verschluesselt.Count);
            Assert.All(verschluesselt, p => Assert.Equal("Entschluesselt", p.adre_name1));
            // Trim keeps the comparison independent of any padding returned with the postcode.
            Assert.Equal("12345", verschluesselt[0].adre_plz.Trim());
        }

        [Fact]
        public void RetourePositionMapper_UpdateListeRvwp_aendert_die_genannten_Positionen()
        {
            _Positionen();
            var mapper = _Mapper(new RetourePositionMapper());

            // Position 1 starts with rvwp_retoure 1, so the count below also shows that the update
            // resets that flag and stamps editor 7.
            var fehler = mapper.UpdateListeRvwp(Server, new List<int> { 1, 2 }, new RvwListenUpdate { Bemerkung = "neu", KeyGrund = 3, Reklamation = true });

            Assert.False(fehler.HatFehler());
            Assert.Equal(2, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_bemerkung = 'neu' AND rvwp_key_grund = 3 AND rvwp_reklamation = 1 AND rvwp_retoure = 0 AND rvwp_editor = 7"));
            // rvwp_key_wo is not part of RvwListenUpdate and keeps its value 4.
            Assert.Equal(4, Wert("SELECT rvwp_key_wo FROM dbo.rvwp WHERE rvwp_key_rvwp = 1"));
            // A key with no row reports an error rather than passing silently.
            Assert.True(mapper.UpdateListeRvwp(Server, new List<int> { 99 }, new RvwListenUpdate()).HatFehler());
        }

        [Fact]
        public void RetourePositionMapper_SpeichereFuerKundenanschreiben_schreibt_die_Felder_des_Anschreibens()
        {
            _Positionen();
            var mapper = _Mapper(new RetourePositionMapper());
            // Position 2 is loaded through the mapper, so every field not changed below holds what
            // the reader returned.
            var position = mapper.HoleAlle(Server).Single(p => p.rvwp_key_rvwp == 2);
            position.rvwp_status_kunde = 3;
            position.rvwp_antwortart = 1;
            position.rvwp_kopfzeile = "Sehr geehrte Kundin";
            position.rvwp_kunde_informiert = true;

            // Besides the four fields set above, the save stamps rvwp_kund_benachrichtigt_am.
            Assert.False(mapper.SpeichereFuerKundenanschreiben(Server, position).HatFehler());
            Assert.Equal(1, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_key_rvwp = 2 AND rvwp_status_kunde = 3 AND rvwp_antwortart = 1 AND rvwp_kopfzeile = 'Sehr geehrte Kundin' AND rvwp_kunde_informiert = 1 AND rvwp_kund_benachrichtigt_am IS NOT NULL"));
            // Position 1 keeps a NULL kopfzeile, so the write touched only key 2.
            Assert.Equal(DBNull.Value, Wert("SELECT rvwp_kopfzeile FROM dbo.rvwp WHERE rvwp_key_rvwp = 1"));
            position.rvwp_key_rvwp = 99;
            // An unknown key makes the save report an error.
            Assert.True(mapper.SpeichereFuerKundenanschreiben(Server, position).HatFehler());
        }
    
        [Fact]
        public void RetourenBelegartikelMapper_liest_die_Artikel_eines_Belegs_mit_Lieferantenartikelnummer()
        {
            _Positionen();
            // mans_land 'D' selects the VAT rows below by country.
            Sql("INSERT dbo.mans (mans_mandant, mans_land) VALUES (1, 'D')");
            // Three rates for key 1: 16 from 2020, 19 from 2025 and 7 from 2027. The expected 19
            // is the middle entry, neither the oldest nor the one from 2027.
            Sql("INSERT dbo.mwst (mwst_mandant, mwst_key_mwkz, mwst_land, mwst_ab, mwst_proz) VALUES (1, 1, 'D', @p0, 16), (1, 1, 'D', @p1, 19), (1, 1, 'D', @p2, 7)",
                new DateTime(2020, 1, 1), new DateTime(2025, 1, 1), new DateTime(2027, 1, 1));
            // Text 4 of category 'retourewo' resolves position 1's rvwp_key_wo 4 to Wo 'Lager'.
            Sql("INSERT dbo.tbst (tbst_mandant, tbst_key_tbst, tbst_kategorie, tbst_text) VALUES (1, 4, 'retourewo', 'Lager')");
            var mapper = new RetourenBelegartikelMapper();
            mapper.InitialisiereMapper(Db);

            // The retourennummer filter returns both positions; ordering by KeyRvwp makes index 0
            // position 1.
            var artikel = mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium>
            {
                new Filterkriterium { Tabellenfeld = "rvwp_retourennummer", Operator = Operator.Gleich, Wert = "R-1" }
            }).OrderBy(a => a.KeyRvwp).ToList();

            Assert.Equal(2, artikel.Count);
            // KeyHerst 20 is agru_key_herst; LieferantenNr 200 below is lief_lief of rvwp_key_lief
            // 20.
            Assert.Equal(20, artikel[0].KeyHerst);
            // The expected value equals aaus_herst_anr of variant 1, whose aaus_lianr is empty.
            Assert.Equal("H-9", artikel[0].LieferantenArtikelnummer);
            Assert.Equal("blau", artikel[0].LieferantenArtikelAusfuerung);
            Assert.Equal(19m, artikel[0].MwstProzent);
            Assert.Equal("Lager", artikel[0].Wo);
            Assert.Equal(200, artikel[0].LieferantenNr);
            // Modell is agru_libez of the shared article.
            Assert.Equal("Stiefel", artikel[1].Modell);
        }

        [Fact]
        public void RetourenBelegkopfMapper_holt_Lieferanten_mit_Anschrift_der_Anschriftart_oder_der_ersten()
        {
            // Supplier 21 has no address rows and no vere entry; key 22 has no lief row at all.
            Sql("INSERT dbo.lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz) VALUES (1, 20, 200, 'Lieferant'), (1, 21, 210, 'Ohne Verein')");
            // Supplier 20 has type-1 addresses with ansart 1 and 3, plus a type-2 row with ansart
            // 3 that must not be picked.
            Sql("INSERT dbo.adre (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_name1) VALUES (1, 20, 1, 1, 'Zentrale'), (1, 20, 1, 3, 'Retourenlager'), (1, 20, 2, 3, 'Kunde')");
            Sql("INSERT dbo.vere (vere_mandant, vere_key_lief, vere_verein) VALUES (1, 20, 'EK')");
            var mapper = new RetourenBelegkopfMapper();
            mapper.InitialisiereMapper(Db);

            // Ansart 3 picks 'Retourenlager' of type 1, not 'Kunde' of type 2.
            var kopf = mapper.HoleLieferantenNachAnschriftart(Server, 20, 3);
            Assert.Equal("Lieferant", kopf.Lief.lief_kurz);
            Assert.Equal("Retourenlager", kopf.Adre.adre_name1);
            // A vere row for the supplier makes LieferantIstVereinigung true.
            Assert.True(kopf.LieferantIstVereinigung);
            // No address with ansart 2 exists, so the call falls back to 'Zentrale'.
            Assert.Equal("Zentrale", mapper.HoleLieferantenNachAnschriftart(Server, 20, 2).Adre.adre_name1);
            // Supplier 21 still yields a result without any addresses; without a vere row the flag
            // is false.
            Assert.False(mapper.HoleLieferantenNachAnschriftart(Server, 21, 1).LieferantIstVereinigung);
            // A supplier key with no lief row yields null.
            Assert.Null(mapper.HoleLieferantenNachAnschriftart(Server, 22, 1));
        }

        [Fact]
        public void RetourenKundenanschreibenMapper_liest_die_Daten_des_Anschreibens_auch_verschluesselt()
        {
            _Positionen();
            _Adressen("adre", "Klar");
            _Adressen("adrek", "Entschluesselt");
            // Only position 1 gets a credit note, answer type and header; position 2 keeps NULL in
            // these columns.
            Sql("UPDATE dbo.rvwp SET rvwp_key_guts = 8, rvwp_antwortart = 1, rvwp_kopfzeile = 'Kopf' WHERE rvwp_key_rvwp = 1");
            Sql("INSERT dbo.guts (guts_mandant, guts_key_guts, guts_nummer, guts_Betrag_erstellt, guts_erzeugt) VALUES (1, 8, 'G-8', 25, @p0)", Datum);
            // anre holds 'Frau' and anrek holds 'Herr' under the same key 1, so the salutation
            // shows which table a mapper read.
            Sql("INSERT dbo.anre (anre_Anre, anre_Kurz) VALUES (1, 'Frau')");
            Sql("INSERT dbo.anrek (anre_Anre, anre_Kurz) VALUES (1, 'Herr')");
            // Subjects under keys 160 and 170; the asserts show that position 2 gets 160 and the
            // credited position 1 gets 170.
            Sql("INSERT dbo.batb (batb_mandant, batb_key_blga, batb_betreff) VALUES (1, 160, 'Ihre Retoure'), (1, 170, 'Ihre Gutschrift')");
            Sql("INSERT dbo.mans (mans_mandant, mans_key_mans, mans_brief_firmenlogo) VALUES (1, 1, 'logo.png')");
            // Sender line and logo alignment for dean_adre_typ 5.
            Sql("INSERT dbo.dean (dean_adre_typ, dean_key_dean, dean_absenderzeile, dean_logo_ausrichtung) VALUES (5, 1, 'Schuhhaus', 2)");
            // Two contacts for customer 50, and position 1 then points at contact 2. The expected
            // 'Bernd' shows that the selected contact is used, not the first one.
            Sql("INSERT dbo.kdap (kdap_mandant, kdap_key_kund, kdap_key_kdap, kdap_name) VALUES (1, 50, 1, 'Anna'), (1, 50, 2, 'Bernd')");
            Sql("UPDATE dbo.rvwp SET rvwp_key_kdap = 2 WHERE rvwp_key_rvwp = 1");

            var mapper = new RetourenKundenanschreibenMapper();
            mapper.InitialisiereMapper(Db);
            // Ordering by kopfzeile puts position 2 (NULL) first and position 1 ('Kopf') second.
            var briefe = mapper.HoleAlle(Server).OrderBy(b => b.rvwp_kopfzeile).ToList();
            Assert.Equal(new[] { "Ihre Retoure", "Ihre Gutschrift" }, briefe.Select(b => b.Betreff));
            // Credit number, amount and date come from guts key 8; Gutscheindatum is guts_erzeugt
            // formatted by DatumAlsString.
            Assert.Equal("G-8", briefe[1].Gutscheinnr);
            Assert.Equal(25m, briefe[1].Gutscheinwert);
            Assert.Equal(Datum.DatumAlsString(), briefe[1].Gutscheindatum);
            Assert.Equal("Klar", briefe[1].adre_name1);
            Assert.Equal("Bernd", briefe[1].kdap_name);
            Assert.Equal("Frau", briefe[1].anre_kurz);
            Assert.Equal("Schuhhaus", briefe[1].Absenderzeile);
            Assert.Equal(2, briefe[1].LogoAusrichtung);
            // Without a credit note the date is an empty string, not null.
            Assert.Equal(string.Empty, briefe[0].Gutscheindatum);

            var verschluesselt = new RetourenKundenanschreibenEncMapper();
            verschluesselt.InitialisiereMapper(Db);
            // The encrypted variant takes name and salutation from adrek and anrek.
            var brief = verschluesselt.HoleAlle(Server).Single(b => b.rvwp_kopfzeile == "Kopf");
            Assert.Equal("Entschluesselt", brief.adre_name1);
            Assert.Equal("Herr", brief.anre_kurz);
        }
    
        /// <summary>
        /// AktualisiereSqlStatements follows InitialisiereMapper, because HoleRetourenFuer runs the
        /// statements it builds.
        /// </summary>
        private RetourenUebersichtMapper _Uebersicht()
        {
            var mapper = new RetourenUebersichtMapper();
            mapper.InitialisiereMapper(Db);
            mapper.AktualisiereSqlStatements();
            return mapper;
        }

        /// <summary>
        /// Each short becomes a Ferg with that ferg_listenreferenz, choosing the overview columns
        /// and their joins.
        /// </summary>
        private static List<Ferg> _Spalten(params short[] referenzen) => referenzen.Select(r => new Ferg { ferg_listenreferenz = r }).ToList();

        /// <summary>
        /// A single equality criterion of type Sonstige, built through
        /// Filterkriterium.FilterkriterienFuer.
        /// </summary>
        private static List<Filterkriterium> _Filter(string feld, object wert) => Filterkriterium.FilterkriterienFuer(Filtertyp.Sonstige, Operator.Gleich, feld, wert);

        [Fact]
        public void RetourenUebersichtMapper_HoleRetourenFuer_liest_die_gewaehlten_Spalten_mit_ihren_Joins()
        {
            _Positionen();
            _Adressen("adre", "Klar");
            // Reason 3 and supplier status 3 for position 1, resolved by the tbst row and the
            // status text below.
            Sql("UPDATE dbo.rvwp SET rvwp_key_grund = 3, rvwp_status_lieferant = 3 WHERE rvwp_key_rvwp = 1");
            Sql("INSERT dbo.tbst (tbst_mandant, tbst_key_tbst, tbst_kategorie, tbst_bezeichnung) VALUES (1, 3, 'retouregruende', 'Defekt')");
            // A header row for 'R-1' edited by user 3, reported as publisher and publication date.
            Sql("INSERT dbo.rvwb (rvwb_mandant, rvwb_key_rvwb, rvwb_retourennummer, rvwb_editor, rvwb_editdat) VALUES (1, 1, 'R-1', 3, @p0)", Datum);
            Sql("INSERT dbo.benu (benu_userid, benu_login, benu_name) VALUES (3, 'mm', 'Müller')");

            var retoure = _Uebersicht().HoleRetourenFuer(Server, _Filter("rvwp_key_rvwp", 1), _Spalten(12, 9, 10, 11, 40, 68, 69, 53), new ArtikellistenDefinitionen()).Single();

            // Veroeffentlicher combines benu_userid and benu_name as '3 Müller'.
            Assert.Equal(new[] { "A-100", "Lieferant", "Hersteller", "Defekt", "3 Müller", "Klar" },
                new[] { retoure.agru_anr, retoure.LieferantKurz, retoure.HerstellerKurz, retoure.Grund, retoure.Veroeffentlicher, retoure.adre_name1 });
            Assert.Equal(Datum, retoure.Veroeffentlichungsdatum);
            Assert.Equal(100, retoure.agru_key_agru);
            // Customer status 0 reads 'Kunde offen'; supplier status 3 reads 'Retoure
            // vorbereitet'.
            Assert.Equal("Kunde offen", retoure.StatusTextKunde);
            Assert.Equal("Retoure vorbereitet", retoure.StatusTextLieferant);

            // Adds a colour code after the first read; a new mapper with column 16 joins farb and
            // accepts null definitions.
            Sql("UPDATE dbo.aaus SET aaus_farbe = 'BL'");
            Sql("INSERT dbo.farb (farb_mandant, farb_farbe, farb_bez) VALUES (1, 'BL', 'Blau')");
            Assert.Equal("Blau", _Uebersicht().HoleRetourenFuer(Server, _Filter("rvwp_key_rvwp", 1), _Spalten(16), null).Single().farb_bez);
        }

        [Fact]
        public void RetourenUebersichtMapper_AktualisiereSqlStatements_setzt_die_Grenze_nach_MitBild_und_fuer_Csv_keine()
        {
            _Positionen();
            // Frees key 2 for the insert below.
            Sql("UPDATE dbo.rvwp SET rvwp_key_rvwp = 3 WHERE rvwp_key_rvwp = 2");
            // Mandant 1 now holds keys 1, 2 and 3, and mandant 2 holds one row.
            Sql("INSERT dbo.rvwp (rvwp_mandant, rvwp_key_rvwp, rvwp_key_agru, rvwp_key_aaus) VALUES (1, 2, 100, 1), (2, 4, 100, 1)");
            var mapper = _Uebersicht();
            // Each call runs the current statements of the same mapper, with no filter and columns
            // 7 and 14.
            Func<int> anzahl = () => mapper.HoleRetourenFuer(Server, null, _Spalten(7, 14), null).Count;

            // A fresh mapper returns 2 rows, the same limit as with MitBild false.
            Assert.Equal(2, anzahl());
            mapper.MitBild = false;
            // A changed MitBild only takes effect once AktualisiereSqlStatements rebuilds the
            // statements.
            mapper.AktualisiereSqlStatements();
            Assert.Equal(2, anzahl());
            // The CSV statements set no limit: all 3 rows of mandant 1, none of mandant 2.
            mapper.AktualisiereSqlStatementsFuerCsv();
            Assert.Equal(3, anzahl());
            mapper.MitBild = true;
            mapper.AktualisiereSqlStatements();
            // With images the limit drops to 1 row.
            Assert.Equal(1, anzahl());
        }

        [Fact]
        public void RetourenUebersichtMapper_HoleRetourenFuerFilter_liest_alle_Spalten_mit_Statustexten()
        {
            _Positionen();
            // Customer status 1 matches only position 2.
            var retoure = _Uebersicht().HoleRetourenFuerFilter(Server, _Filter("rvwp_status_kunde", 1)).Single();
            Assert.Equal(2, retoure.rvwp_key_rvwp);
            Assert.Equal("zwei", retoure.rvwp_bemerkung);
            // Customer status 1 reads 'Kunde informiert'.
            Assert.Equal("Kunde informiert", retoure.StatusTextKunde);
        }

        [Fact]
        public void RetourenUebersichtMapper_HoleRvwpKeysMitStatusLieferantNichtErledigt_laesst_erledigte_weg()
        {
            _Positionen();
            // Supplier status 9 counts as done, so position 2 drops out.
            Sql("UPDATE dbo.rvwp SET rvwp_status_lieferant = 9 WHERE rvwp_key_rvwp = 2");
            var mapper = _Uebersicht();
            // Key 7 has no row and is left out, so only 1 remains.
            Assert.Equal(new[] { 1 }, mapper.HoleRvwpKeysMitStatusLieferantNichtErledigt(Server, new List<int> { 1, 2, 7 }));
            // An empty key list gives an empty result, whereas SetzeKundenStatus throws.
            Assert.Empty(mapper.HoleRvwpKeysMitStatusLieferantNichtErledigt(Server, new List<int>()));
        }

        [Fact]
        public void RetourenUebersichtMapper_SetzeKundenStatus_vermerkt_Benachrichtigung_und_Erledigung()
        {
            _Positionen();
            Sql("UPDATE dbo.rvwp SET rvwp_status_lieferant = 9 WHERE rvwp_key_rvwp = 2");
            var mapper = _Uebersicht();

            // Status 1 for position 1, and status 9 for position 2, whose supplier status is
            // already 9.
            Assert.False(mapper.SetzeKundenStatus(Server, new List<int> { 1 }, 1).HatFehler());
            Assert.False(mapper.SetzeKundenStatus(Server, new List<int> { 2 }, 9).HatFehler());

            // Status 1 marks the customer informed and stamps the notification date, leaving
            // erledigungsdatum NULL.
            Assert.Equal(1, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_key_rvwp = 1 AND rvwp_status_kunde = 1 AND rvwp_kunde_informiert = 1 AND rvwp_kund_benachrichtigt_am IS NOT NULL AND rvwp_erledigungsdatum IS NULL"));
            // Status 9 sets erledigungsdatum and stamps no notification date.
            Assert.Equal(1, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_key_rvwp = 2 AND rvwp_status_kunde = 9 AND rvwp_kund_benachrichtigt_am IS NULL AND rvwp_erledigungsdatum IS NOT NULL"));
            // An unknown key gives an error object.
            Assert.True(mapper.SetzeKundenStatus(Server, new List<int> { 99 }, 1).HatFehler());
            // An empty list throws instead of returning an error object.
            Assert.ThrowsAny<Exception>(() => mapper.SetzeKundenStatus(Server, new List<int>(), 1));
        }

        [Fact]
        public void RetourenUebersichtMapper_SetzeLieferantenantwort_erledigt_den_Lieferanten_und_hebt_den_Kundenstatus()
        {
            _Positionen();
            var mapper = _Uebersicht();

            // Answer for both positions: credit 10, answer date Datum, wish 6 and false as the
            // last argument.
            Assert.False(mapper.SetzeLieferantenantwort(Server, new List<int> { 1, 2 }, 10m, Datum, 6, false).HatFehler());
            Assert.Equal(2, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_gutschriftswert = 10"));

            // Both positions get supplier status 9, wish 6, the given date and kunde_informiert 0.
            Assert.Equal(2, Wert("SELECT COUNT(*) FROM dbo.rvwp WHERE rvwp_status_lieferant = 9 AND rvwp_key_wunsch = 6 AND rvwp_antwort_datum = @p0 AND rvwp_kunde_informiert = 0", Datum));
            // With false as the last argument, the customer status keeps its earlier values, 0 for
            // position 1 and 1 for position 2.
            Assert.Equal((byte)0, Wert("SELECT rvwp_status_kunde FROM dbo.rvwp WHERE rvwp_key_rvwp = 1"));
            Assert.Equal((byte)1, Wert("SELECT rvwp_status_kunde FROM dbo.rvwp WHERE rvwp_key_rvwp = 2"));
            // An empty key list with null credit and date reports an error instead of throwing.
            Assert.True(mapper.SetzeLieferantenantwort(Server, new List<int>(), null, null, 6, true).HatFehler());
        }
    }
}
