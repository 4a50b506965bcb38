using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den ArtikelAktionsMapper
    /// </summary>
    public interface IArtikelAktionenMapper : IDatenMapper<ArtikelAktion>
    {
        /// <summary>
        /// keyAaus is a byte, as in the other article-variant keys of this layer.
        /// </summary>
        IList<ArtikelAktion> HoleArtikelAktionenFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus);
    }
}
