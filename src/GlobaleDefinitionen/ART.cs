using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The values of one row of the article list of an order letter, by column name.
    /// </summary>
    public class ART
    {
        public ART()
        {
            Werte = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);
        }

        public Dictionary<string, object> Werte { get; private set; }
    }
}
