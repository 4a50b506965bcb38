/*
 * Checks that InbPositionBezeichnungenDatenErmittler.ErmittleFuer takes a list of receipt
 * positions and loads the matching branches, staff, tills, VAT rates and codes, receipt heads and
 * their customers into its lists, with no errors reported.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Datenzugriff.Tests
{
    public class InbPositionTests : DatenbankTest
    {
        [Fact]
        public void InbPositionBezeichnungenDatenErmittler_holt_Bezeichnungen_der_Positionen()
        {
            Sql("INSERT dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz) VALUES (1, 3, 10, 'Zentrale'), (1, 4, 11, 'Markt'), (2, 3, 10, 'anderer Mandant')");
            Sql("INSERT dbo.pers (pers_mandant, pers_key_pers, pers_pers, pers_kurz) VALUES (1, 4, 44, 'Anna'), (1, 5, 45, 'Bert')");
            Sql("INSERT dbo.kass (kass_mandant, kass_key_fili, kass_kasse, kass_bez) VALUES (1, 3, 1, 'Kasse 1'), (1, 4, 1, 'Kasse 1 Markt'), (1, 4, 254, 'Webshop'), (1, 4, 2, 'Kasse 2 Markt')");
            Sql("INSERT dbo.mwst (mwst_mandant, mwst_key_mwkz, mwst_proz) VALUES (1, 1, 19), (1, 2, 7)");
            Sql("INSERT dbo.mwkz (mwkz_mandant, mwkz_key_mwkz, mwkz_bez) VALUES (1, 1, 'voll'), (1, 2, 'ermaessigt')");
            Sql("INSERT dbo.kabk (kabk_mandant, kabk_key_fili, kabk_kasse, kabk_key_kast, kabk_bonnr, kabk_key_kund) VALUES (1, 3, 1, 7, 20, 5), (1, 3, 1, 7, 21, 6)");
            Sql("INSERT dbo.kund (kund_mandant, kund_key_kund, kund_kund, kund_kurz) VALUES (1, 5, 5001, 'Muster'), (1, 6, 5002, 'Meier')");
            var positionen = new List<InbPosition>
            {
                new InbPosition { kabp_key_fili = 3, kabp_kasse = 1, kabp_key_kast = 7, kabp_bonnr = 20, kabp_key_pers = 4 },
                new InbPosition { kabp_key_fili = -1, kabp_kasse = 254, kabp_key_pers = -1 }
            };
            var ermittler = new InbPositionBezeichnungenDatenErmittler();

            ermittler.ErmittleFuer(Server, positionen);

            // The client 2 branch with the same key 3 is left out.
            Assert.Equal("Zentrale", ermittler.Filialen.Single().fili_kurz);
            Assert.Equal("Anna", ermittler.Personal.Single().pers_kurz);
            Assert.Equal(new[] { "Kasse 1", "Webshop" }, ermittler.Kassen.Select(k => k.kass_bez).OrderBy(x => x));
            // Both VAT rates and both codes come back even though the positions name none of them.
            Assert.Equal(new[] { 7m, 19m }, ermittler.Mwst.Select(m => m.mwst_proz).OrderBy(x => x));
            Assert.Equal(2, ermittler.Mwkz.Count);
            Assert.Equal(20, ermittler.Kabk.Single().kabk_bonnr);
            // The customer is reached through the receipt head: bon 20 has customer 5, the
            // expected one, while customer 6 of bon 21 is not loaded.
            Assert.Equal("Muster", ermittler.Kunden.Single().kund_kurz);
            Assert.False(ermittler.AktuelleFehlermeldungen.HatFehler());
        }
    }
}
