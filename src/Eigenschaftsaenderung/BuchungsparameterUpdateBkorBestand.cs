/*
 * Settable implementation of IBuchungsparameterUpdateBkorBestand. Its values are passed by
 * AusfuehrerSwrUpdateBkorBestand.Execute to the procedure.
 */
namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    public class BuchungsparameterUpdateBkorBestand : IBuchungsparameterUpdateBkorBestand
    {
        public bool BestandAktualisieren { get; set; }
        public bool Etiketten { get; set; }
        public bool Karteikarte { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
    }
}
