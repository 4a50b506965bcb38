/*
 * Extends the generic mapper for Brik with one query that returns a single Brik for the given
 * server parameters.
 */
#region

using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IBrikMapper : IDatenMapper<Brik>
    {
        Brik HoleLetzteImportierteDatei(ServerParameter serverParameter);
    }
}
