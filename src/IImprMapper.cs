/*
 * Extends the generic mapper for Impr with one write method, SpeicherMeldung. It takes each field
 * of a message as a separate argument and returns nothing.
 */
#region

using System;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IImprMapper : IDatenMapper<Impr>
    {
        void SpeicherMeldung(ServerParameter serverParameter, int keyFili, byte kasse, byte type, string status, string keyTable, string tabelle, string text, int impexpNr,
                             DateTime datum, byte bearbeitet, string xml);
    }
}
