/*
 * Single void method taking Artikeldaten and a flag for EK price visibility.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IArtikeldatenPreisInfoProvider
    {
        void AddPreisInfo(Artikeldaten artikeldaten, bool benutzerDarfEkPreiseSehen);
    }
}
