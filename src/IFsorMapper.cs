/*
 * Extends the generic mapper for Fsor with one method that returns the next position as a byte, so
 * the value is limited to 0–255.
 */
#region

using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IFsorMapper : IDatenMapper<Fsor>
    {
        byte ErmittleNaechstePositionFuer(ServerParameter serverParameter);
    }
}
