/*
 * Extends the generic mapper for EpArtikel with lookups by barcode, by label barcode and by
 * storage-location barcode. Depending on the method, each call returns either one article, a List
 * or an ObservableCollection.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IEpArtikelAnfrageMapper : IDatenMapper<EpArtikel>
    {
        /// <summary>
        /// Returns a single EpArtikel, whereas HoleArtikelFuerBarcode returns a List for the same
        /// kind of input.
        /// </summary>
        EpArtikel HoleArtikelFuer(ServerParameter serverParameter, string barcode);

        List<EpArtikel> HoleArtikelFuerBarcode(ServerParameter serverParameter, string barcode);

        EpArtikel HoleArtikelFuerEtikettenbarcode(ServerParameter serverParameter, string etikettenBarcode);

        ObservableCollection<EpArtikel> HoleArtikelFuerLagerplatz(ServerParameter serverParameter, string lagerplatzBarcode);

        /// <summary>
        /// This overload of HoleArtikelFuerBarcode also takes a DateTime preisdatum and an int
        /// keyFili.
        /// </summary>
        List<EpArtikel> HoleArtikelFuerBarcode(ServerParameter serverParameter, string barcode, DateTime preisdatum, int keyFili);
    }
}
