/*
 * Gathers Fehlermeldung entries in one list that every constructor creates, so Count, HatFehler,
 * Add and AddRange never meet a null list; a check fills it, and callers test HatFehler or join
 * the texts with ToString.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Collects the messages of a check or an operation; empty means no error.
    /// </summary>
    public class FehlerObjekt
    {
        public FehlerObjekt()
        {
            Fehlermeldungen = new List<Fehlermeldung>();
        }

        /// <summary>
        /// Chains to the three-argument constructor, which runs the empty one first, so the list
        /// exists before the message goes in.
        /// </summary>
        public FehlerObjekt(string meldung) : this(meldung, null, FehlerNummer.NichtSpezifiziert)
        {
        }

        public FehlerObjekt(string meldung, object zusatz, FehlerNummer nummer) : this()
        {
            Fehlermeldungen.Add(new Fehlermeldung { Text = meldung, Zusatz = zusatz, Nummer = nummer });
        }

        public List<Fehlermeldung> Fehlermeldungen { get; private set; }

        public int Count
        {
            get { return Fehlermeldungen.Count; }
        }

        public bool HatFehler()
        {
            return Fehlermeldungen.Count > 0;
        }

        public void Add(string meldung, object zusatz = null)
        {
            // Nummer keeps the enum's default value here.
            Fehlermeldungen.Add(new Fehlermeldung { Text = meldung, Zusatz = zusatz });
        }

        public void AddRange(FehlerObjekt fehler)
        {
            // A null argument adds nothing.
            if (fehler != null) Fehlermeldungen.AddRange(fehler.Fehlermeldungen);
        }

        public void AddRange(IEnumerable<Fehlermeldung> fehlermeldungen)
        {
            if (fehlermeldungen != null) Fehlermeldungen.AddRange(fehlermeldungen);
        }

        public override string ToString()
        {
            // Each line is one message's Text, as Fehlermeldung.ToString returns it, so a null
            // Text gives an empty line.
            return string.Join("\n", Fehlermeldungen);
        }
    }
}
