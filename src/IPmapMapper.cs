/*
 * Extends the generic mapper for Pmap with a max-key query for a Pmak aktion and a copy of
 * positions from keyPmakKopieVon to keyPmak.
 */
#region

using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IPmapMapper : IDatenMapper<Pmap>
    {
        int ErmittleMaxKeyPmap(ServerParameter serverParameter, Pmak aktion);
        FehlerObjekt KopierePositionen(ServerParameter serverParameter, int keyPmakKopieVon, int keyPmak);
    }
}
