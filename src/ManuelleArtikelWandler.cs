/*
 * Groups consecutive reader rows into articles: every row adds one size, and a new article starts
 * only when the AGRU_KEY_AGRU and AAUS_KEY_AAUS pair differs from the previous row's. Rows must
 * arrive sorted so that one article's rows are adjacent; otherwise the same key pair shows up as
 * separate articles. ManuelleArtikel must be set to a list, and InitialisiereAbfragenAusfuehrer
 * called, before Verarbeite.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Datenzugriff.Artikelverwaltung.Mapper;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public class ManuelleArtikelWandler : IManuelleArtikelWandler
    {
        private readonly IManuelleArtikelErsteller _ArtikelErsteller;
        private readonly IManuelleArtikelGroesseErsteller _GroesseErsteller;

        private ManuellerArtikel _Artikel;
        /// <summary>
        /// Key pair of the article currently being filled; it persists across rows and calls and is
        /// compared with each new row.
        /// </summary>
        private int _KeyAgru;
        private byte _KeyAaus;
        private IAbfragenAusfuehrer _AbfragenAusfuehrer;

        public IList<ManuellerArtikel> ManuelleArtikel { get; set; }

        public ManuelleArtikelWandler() : this(new ManuelleArtikelErsteller(), new ManuelleArtikelGroesseErsteller())
        {
            
        }

        public ManuelleArtikelWandler(IManuelleArtikelErsteller artikelErsteller, IManuelleArtikelGroesseErsteller groesseErsteller)
        {
            _ArtikelErsteller = artikelErsteller;
            _GroesseErsteller = groesseErsteller;
        }

        public void InitialisiereAbfragenAusfuehrer(IAbfragenAusfuehrer abfragenAusfuehrer)
        {
            _AbfragenAusfuehrer = abfragenAusfuehrer;
            _ArtikelErsteller.InitialisiereAbfragenAusfuehrer(abfragenAusfuehrer);
            _GroesseErsteller.InitialisiereAbfragenAusfuehrer(abfragenAusfuehrer);
        }

        public void Verarbeite(IDataReader datenSatz)
        {
            // The article must exist before this row's size can be appended to it, hence this
            // order.
            _ErstelleNeuenArtikel(datenSatz);
            _ErstelleArtikelGroesse(datenSatz);
        }

        private void _ErstelleNeuenArtikel(IDataReader datenSatz)
        {
            var keyAgru = _AbfragenAusfuehrer.ErmittleWert<int>(datenSatz, "AGRU_KEY_AGRU");
            var keyAaus = _AbfragenAusfuehrer.ErmittleWert<byte>(datenSatz, "AAUS_KEY_AAUS");

            if (_HatSichDerArtikelNichtGeaendert(keyAgru, keyAaus))
            {
                return;
            }
            _TrageSchluesselnInArtikelEin(keyAgru, keyAaus);
            _ErstelleArtikel(datenSatz);
            _FuegeArtikelZurListeHinzu();
        }

        private void _TrageSchluesselnInArtikelEin(int keyAgru, byte keyAaus)
        {
            _KeyAgru = keyAgru;
            _KeyAaus = keyAaus;
        }

        private bool _HatSichDerArtikelNichtGeaendert(int keyAgru, byte keyAaus)
        {
            // The Any check makes the first row of a fresh list always start an article, even when
            // its keys equal the stale or default stored values. Example: rows keyed (5,1), (5,1),
            // (5,2) give two articles, the first with two sizes and the second with one.
            return ManuelleArtikel.Any() && keyAgru == _KeyAgru && keyAaus == _KeyAaus;
        }

        private void _ErstelleArtikel(IDataReader datenSatz)
        {
            _Artikel = _ArtikelErsteller.Erstelle(datenSatz);
        }

        private void _FuegeArtikelZurListeHinzu()
        {
            ManuelleArtikel.Add(_Artikel);
        }

        private void _ErstelleArtikelGroesse(IDataReader datenSatz)
        {
            // Always appends to the most recently created article, which may have been created by
            // an earlier row.
            _Artikel.Groessen.Add(_ErstelleGroesse(datenSatz));
        }

        private ManuellerArtikelGroesse _ErstelleGroesse(IDataReader datenSatz)
        {
            return _GroesseErsteller.Erstelle(datenSatz);
        }
    }
}
