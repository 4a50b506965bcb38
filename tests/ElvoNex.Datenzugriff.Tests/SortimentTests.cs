/*
 * Integration tests for the assortment mappers AfsgMapper (positions) and AfskMapper (heads), plus
 * ArtikelSortimentMapper, which joins heads with their positions for one article variant. Each
 * test writes rows through a mapper or through raw Sql and reads them back, checking keyed
 * updates, deletes, mandant filtering and the rejection of incomplete keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class SortimentTests : DatenbankTest
    {
        private static readonly DateTime Datum = new DateTime(2026, 3, 1, 10, 30, 0);

        /// <summary>
        /// All positions share assortment 2 of article 500/1 and mandant 1. Only the position
        /// reference and quantity vary, so two positions differ by posRef alone.
        /// </summary>
        private Afsg _Position(byte posRef, int menge) => new Afsg
        {
            afsg_pos_ref = posRef, afsg_sortiment = 2, afsg_key_aaus = 1, afsg_key_agru = 500, afsg_mandant = 1,
            afsg_menge = menge, afsg_editor = 7, afsg_editdat = Datum, afsg_ek_brutto = 12.5m, afsg_ek_waehr = "EUR"
        };

        [Fact]
        public void AfsgMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new AfsgMapper();
            mapper.InitialisiereMapper(Db);
            var position = _Position(3, 4);
            mapper.Speichere(Server, position);
            mapper.Speichere(Server, _Position(4, 1));
            position.afsg_menge = 9;
            // Saving the same position again updates it instead of inserting: the filter on
            // reference 3 still finds one row, with quantity 9.
            mapper.Speichere(Server, position);

            var gelesen = mapper.HoleAlleFuerFilter(Server, new List<Filterkriterium>
            {
                new Filterkriterium { Tabellenfeld = "afsg_pos_ref", Operator = Operator.Gleich, Wert = 3 }
            }).Single();
            Assert.Equal(9, gelesen.afsg_menge);
            Assert.Equal(12.5m, gelesen.afsg_ek_brutto);
            // The supplier purchase price was never set, so it must come back null rather than
            // zero.
            Assert.Null(gelesen.afsg_ek_lief);
            Assert.Equal(Datum, gelesen.afsg_editdat);

            mapper.Loesche(Server, gelesen);
            Assert.Equal(4, mapper.HoleAlle(Server).Single().afsg_pos_ref);
            // HoleAlle filters by the mandant in the server parameter; mandant 2 has no rows.
            Assert.Empty(mapper.HoleAlle(new ServerParameter { Mandant = 2 }));
        }

        [Fact]
        public void AfsgMapper_weist_Positionsreferenz_null_zurueck()
        {
            var mapper = new AfsgMapper();
            mapper.InitialisiereMapper(Db);
            // Position reference 0 is refused before anything is written, so the table stays
            // empty.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, _Position(0, 1)));
            Assert.Equal(0, Wert("SELECT COUNT(*) FROM dbo.afsg"));
        }

        [Fact]
        public void AfskMapper_speichert_aendert_liest_und_loescht()
        {
            var mapper = new AfskMapper();
            mapper.InitialisiereMapper(Db);
            var kopf = new Afsk { afsk_sortiment = 2, afsk_key_aaus = 1, afsk_key_agru = 500, afsk_mandant = 1, afsk_bez = "Grundsortiment", afsk_menge = 6, afsk_editdat = Datum };
            mapper.Speichere(Server, kopf);
            kopf.afsk_bez = "Nachorder";
            mapper.Speichere(Server, kopf);

            Assert.Equal("Nachorder", mapper.HoleAlle(Server).Single().afsk_bez);
            mapper.Loesche(Server, kopf);
            Assert.Empty(mapper.HoleAlle(Server));
            // A head whose article and variant keys are left at their defaults is refused.
            Assert.Throws<ArgumentException>(() => mapper.Speichere(Server, new Afsk { afsk_sortiment = 2, afsk_mandant = 1 }));
        }

        [Fact]
        public void HoleSortimente_gibt_Koepfe_mit_ihren_Positionen()
        {
            // Heads A and B belong to article 500, variant 1. A third head for variant 2 shares
            // assortment number 2 with A and must not be returned.
            Sql("INSERT dbo.afsk (afsk_Sortiment, afsk_key_aaus, afsk_key_agru, afsk_mandant, afsk_Bez, afsk_Menge, afsk_editor, afsk_Editdat) VALUES (2, 1, 500, 1, 'A', 6, 7, @p0), (3, 1, 500, 1, 'B', 2, 7, @p0), (2, 2, 500, 1, 'andere', 1, 7, @p0)", Datum);
            // Two positions belong to head A; the third position has variant 2 and must not be
            // attached to A despite the same assortment number.
            Sql("INSERT dbo.afsg (afsg_pos_ref, afsg_Sortiment, afsg_key_aaus, afsg_key_agru, afsg_mandant, afsg_Menge, afsg_editor, afsg_Editdat) VALUES (1, 2, 1, 500, 1, 2, 7, @p0), (2, 2, 1, 500, 1, 4, 7, @p0), (1, 2, 2, 500, 1, 1, 7, @p0)", Datum);

            var sortimente = new ArtikelSortimentMapper().HoleSortimente(Server, 500, 1);

            Assert.Equal(new[] { "A", "B" }, sortimente.Select(s => s.Kopf.afsk_bez).OrderBy(x => x));
            Assert.Equal(new[] { 2, 4 }, sortimente.Single(s => s.Kopf.afsk_bez == "A").Positionen.Select(p => p.afsg_menge).OrderBy(x => x));
            // A head without positions is still returned, with an empty position list.
            Assert.Empty(sortimente.Single(s => s.Kopf.afsk_bez == "B").Positionen);
        }
    }
}
