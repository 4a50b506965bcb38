using System.Globalization;
using System.Resources;

namespace ElvoNex.Resourcen
{
    /// <summary>
    /// Reads the texts from WinWaTexte.resx; a key without a text gives null.
    /// </summary>
    public class WinWaResourcenManager : IWinWaResourcenManager
    {
        private static readonly ResourceManager _Texte = new ResourceManager("ElvoNex.Resourcen.WinWaTexte", typeof(WinWaResourcenManager).Assembly);
        private CultureInfo _Kultur = CultureInfo.CurrentUICulture;

        public string this[string schluessel]
        {
            get { return _Texte.GetString(schluessel, _Kultur); }
        }

        /// <summary>
        /// Sets the language of the texts from a language code such as "de" or "en".
        /// </summary>
        public void SetzeKulturAusSprache(string sprache)
        {
            _Kultur = string.IsNullOrEmpty(sprache) ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(sprache);
        }
    }
}
