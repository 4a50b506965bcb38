/*
 * Extends the generic mapper for RetourenBelegkopf with one lookup by keyLief and a short
 * anschriftart.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IRetourenBelegkopfMapper : IDatenMapper<RetourenBelegkopf>
    {
        RetourenBelegkopf HoleLieferantenNachAnschriftart(ServerParameter serverParameter, int keyLief, short anschriftart);
    }
}
