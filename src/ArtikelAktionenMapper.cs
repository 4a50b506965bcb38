/*
 * Reads the pmak entries linked through pmap to one agru and aaus key for the caller's client,
 * keeping only rows whose validity window contains the current server time and that carry no
 * deletion date. The query text is built once in _DefiniereGenerierteSqlStatements and later run
 * by HoleArtikelAktionenFuer through the inherited _HoleElementeFuer.
 */
#region

using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Data;

#endregion

namespace ElvoNex.Datenzugriff
{
    public class ArtikelAktionenMapper : DatenMapper<ArtikelAktion>, IArtikelAktionenMapper
    {
        /// <summary>
        /// Only assigned in _DefiniereGenerierteSqlStatements; HoleArtikelAktionenFuer passes on
        /// whatever it holds.
        /// </summary>
        private string _SqlHoleAlleFuerArtikel;

        #region Datenban-Operationen

        protected override void _PruefeSchluesselFelder(ArtikelAktion element)
        {
            // A client of zero or below is rejected with a bare ArgumentException.
            if (element.pmak_mandant <= 0) throw new System.ArgumentException();
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // DISTINCT folds several pmap rows pointing at the same pmak into one. The pmak
            // conditions in WHERE also drop pmap rows without a matching pmak. Both time bounds
            // are strict.
            _SqlHoleAlleFuerArtikel = @"
SELECT DISTINCT pmap_mandant, pmak_key_pmak, pmak_nummer
           FROM dbo.pmap 
LEFT OUTER JOIN pmak ON pmak_key_pmak = pmap_key_pmak
          WHERE pmap_mandant = @PmapMandant
            AND pmap_key_agru = @PmapKeyAgru
            AND pmap_key_aaus = @PmapKeyAaus
	        AND pmak_von < GETDATE() AND pmak_bis > GETDATE()
	        AND pmak_deldat IS NULL
	        AND pmap_deldat IS NULL 
       ORDER BY pmak_nummer
";
        }

        #endregion

        public override ArtikelAktion ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var artikelaktion = new ArtikelAktion();
            // The client is read from the pmap column, not from pmak.
            artikelaktion.pmak_mandant = _ErmittleWert<byte>(datensatz, "pmap_mandant");
            artikelaktion.pmak_key_pmak = _ErmittleWert<int>(datensatz, "pmak_key_pmak");
            artikelaktion.pmak_nummer = _ErmittleWert<int>(datensatz, "pmak_nummer");
            artikelaktion.Status = ElementStatus.Geladen;

            return artikelaktion;
        }

        public IList<ArtikelAktion> HoleArtikelAktionenFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus)
        {
            // The three names must match the placeholders in _SqlHoleAlleFuerArtikel exactly.
            IDataParameter[] parameter = 
            {
                Abfragen.ErzeugeParameter("@PmapMandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@PmapKeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@PmapKeyAaus", keyAaus)
            };

            return _HoleElementeFuer(serverParameter, _SqlHoleAlleFuerArtikel, parameter);
        }
    }
}
