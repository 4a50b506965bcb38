/*
 * Gives the DatenMapper base a client-wide select for dbo.bank and builds Bank objects from rows;
 * no write statements or parameter builders are set here.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads bank details of dbo.bank, mostly from rows other mappers join with their owner.
    /// </summary>
    public class BankMapper : DatenMapper<Bank>, IBankMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.bank WHERE bank_mandant = @Mandant";
        }

        /// <summary>
        /// Looked up by column name, so a joined row with the bank_ columns works; missing ones
        /// give null or 0, and the object is marked ElementStatus.Geladen.
        /// </summary>
        public override Bank ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Bank
            {
                bank_mandant = _ErmittleWert<byte>(datensatz, "bank_mandant"),
                bank_key_bank = _ErmittleWert<int>(datensatz, "bank_key_bank"),
                bank_typ = _ErmittleWert<byte>(datensatz, "bank_typ"),
                bank_name = _ErmittleWert<string>(datensatz, "bank_name"),
                bank_iban = _ErmittleWert<string>(datensatz, "bank_iban"),
                bank_bic = _ErmittleWert<string>(datensatz, "bank_bic"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
