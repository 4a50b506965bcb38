/*
 * Checks DatenMapperFabrik in three ways. The parameterless Erzeuge hands out a working mapper for
 * each listed interface on a fresh database and throws NotSupportedException for IAfsgMapper.
 * Reset undoes a replaced static creator. The overload taking ServerParameter and a data access
 * object picks the encrypted or the plain variant from option 5010 of the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff.Artikelverwaltung;
using ElvoNex.GlobaleDefinitionen.Basis.Backend.Datenzugriff;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class FabrikTests : DatenbankTest
    {
        [Fact]
        public void Erzeuge_gibt_fuer_jede_Schnittstelle_einen_Mapper_der_liest()
        {
            // Seeds one branch, one FEDAS row and one article so that the branch, group and
            // last-edited-article lookups each return a value; the other mappers are expected to
            // return empty results on the otherwise empty tables.
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 3, 12, 'Mitte')");
            Sql("INSERT dbo.fwgr (fwgr_mandant, fwgr_fedas, fwgr_warengrp) VALUES (1, '1A', 'WG1')");
            Sql("INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_editdat) VALUES (1, 500, 'A-500', @p0)", new DateTime(2026, 5, 1));

            Assert.Equal("A-500", DatenMapperFabrik.Erzeuge<IArtikelMapper>().HoleZuletztBearbeitetenArtikel(Server));
            Assert.Empty(DatenMapperFabrik.Erzeuge<IArtikelSortimentMapper>().HoleSortimente(Server, 500, 1));
            Assert.Empty(DatenMapperFabrik.Erzeuge<IBafsMapper>().HoleAlleOhneAuftragsNrLieferant(Server, new List<Filterkriterium>()));
            Assert.Empty(DatenMapperFabrik.Erzeuge<IBplaMapper>().HoleAlle(Server));
            Assert.Empty(DatenMapperFabrik.Erzeuge<IEpArtikelAnfrageMapper>().HoleArtikelFuerBarcode(Server, "4000000000001"));
            Assert.Equal("WG1", DatenMapperFabrik.Erzeuge<IFwgrMapper>().HoleAlle(Server).Single().fwgr_warengrp);
            Assert.Equal(3, DatenMapperFabrik.Erzeuge<ILogFilialErmittlerMapper>().HoleFilialen(Server).Single().KeyFili);
            // A null argument yields an empty result rather than an exception.
            Assert.Empty(DatenMapperFabrik.Erzeuge<IManuelleArtikelMapper>().Ermittle(Server, null));
            Assert.Empty(DatenMapperFabrik.Erzeuge<INoseMapper>().HoleAlle(Server));
            Assert.Empty(DatenMapperFabrik.Erzeuge<INoslMapper>().HoleAlle(Server));
            Assert.IsType<OffeneArtikelAuftragsPositionErmittler>(DatenMapperFabrik.Erzeuge<IOffeneArtikelAuftragsPositionErmittler>());
            Assert.Empty(DatenMapperFabrik.Erzeuge<IOffeneDisposMapper>().HoleOffeneDispos(Server, 500, 1));
            Assert.Empty(DatenMapperFabrik.Erzeuge<ISchaufensterArtikelMapper>().HoleAlle(Server));
            Assert.Empty(DatenMapperFabrik.Erzeuge<ITfLieferscheinMapper>().HoleLieferscheineUeberLagerplatz(Server, "L-1", 3));
            Assert.Empty(DatenMapperFabrik.Erzeuge<ITrfsPositionMapper>().HoleAlleTransferPositionenFuer(Server, new List<string> { "17" }));
            Assert.Throws<NotSupportedException>(() => DatenMapperFabrik.Erzeuge<IAfsgMapper>());
        }

        [Fact]
        public void Reset_stellt_die_eigenen_Mapper_wieder_her()
        {
            // _FwgrMapper is static, so without the reset later tests in the run would get null
            // from Erzeuge<IFwgrMapper>.
            DatenMapperFabrik._FwgrMapper = () => null;
            DatenMapperFabrik.Reset();
            Assert.IsType<FwgrMapper>(DatenMapperFabrik.Erzeuge<IFwgrMapper>());
        }

        [Fact]
        public void Erzeuge_waehlt_nach_Option_5010_die_verschluesselte_oder_die_einfache_Variante()
        {
            // Without an opti row for option 5010, the plain variant is returned.
            Assert.IsType<AuswahlMapper>(DatenMapperFabrik.Erzeuge<IAuswahlMapper>(Server, Db));
            // The value '1' for client 1 switches this lookup and the following ones to the Enc
            // variants.
            Sql("INSERT dbo.opti (opti_mandant, opti_option, opti_wert) VALUES (1, 5010, '1')");
            Assert.IsType<AuswahlEncMapper>(DatenMapperFabrik.Erzeuge<IAuswahlMapper>(Server, Db));
            Assert.IsType<RetourePositionEncMapper>(DatenMapperFabrik.Erzeuge<IRetourePositionMapper>(Server, Db));
            Assert.IsType<AnbPositionsMapperEncStatementFabrik>(DatenMapperFabrik.Erzeuge<IAnbPositionsMapperStatementFabrik>(Server, Db));
            // Client 2 has no option row, so the plain variant comes back even though client 1 has
            // the option.
            Assert.IsType<RetourePositionMapper>(DatenMapperFabrik.Erzeuge<IRetourePositionMapper>(new ServerParameter { Mandant = 2 }, Db));
            // IFwgrMapper is not served by this overload.
            Assert.Throws<NotSupportedException>(() => DatenMapperFabrik.Erzeuge<IFwgrMapper>(Server, Db));

            // A failed lookup is logged and rethrown, so no plain variant is handed out.
            Sql("DROP TABLE dbo.opti");
            Assert.ThrowsAny<Exception>(() => DatenMapperFabrik.Erzeuge<IAnbPositionsMapperStatementFabrik>(Server, Db));
        }
    }
}
