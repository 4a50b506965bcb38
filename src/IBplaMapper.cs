/*
 * Extends IDatenMapper<Bpla> with a deletion by bestellNummer that returns a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBplaMapper : IDatenMapper<Bpla>
    {
        FehlerObjekt LoescheFuer(ServerParameter serverParameter, int bestellNummer);
    }
}
