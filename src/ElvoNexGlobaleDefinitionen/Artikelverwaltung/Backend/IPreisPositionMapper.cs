using System;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend
{
    /// <summary>
    /// Reads the price positions of article variants.
    /// </summary>
    public interface IPreisPositionMapper : IDatenMapper<PreisPosition>
    {
        bool KoennenPreiseWeiterReduziertWerden { get; set; }

        /// <summary>
        /// The prices of the variant in force on abDatum, one per branch and size position.
        /// </summary>
        Artikelpreise HoleArtikelpreiseFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus, DateTime abDatum);
    }
}
