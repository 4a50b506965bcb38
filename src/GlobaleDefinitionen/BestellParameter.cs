using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The orders an order letter is printed for, with its grouping and sort order.
    /// </summary>
    public class BestellParameter
    {
        public List<int> BestellNr { get; set; }

        public BestellBriefGruppierung Gruppierung { get; set; }

        /// <summary>
        /// ORDER BY text of the article list, e.g. "agru_anr DESC".
        /// </summary>
        public string Sortierung { get; set; }

        /// <summary>
        /// The order numbers as a comma list for an IN filter, e.g. "17,42".
        /// </summary>
        public string BestellNrListeAlsString
        {
            get { return string.Join(",", BestellNr); }
        }
    }
}
