/*
 * Settable implementation of IBuchungsparameterUpdateBkorDispo. Its values are passed by
 * AusfuehrerSwrUpdateBkorDispo.Execute to the procedure.
 */
namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    public class BuchungsparameterUpdateBkorDispo : IBuchungsparameterUpdateBkorDispo
    {
        public bool DispoAktualisieren { get; set; }
        public bool Etiketten { get; set; }
        public bool Karteikarte { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
    }
}
