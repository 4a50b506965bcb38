namespace GlobaleDefinitionen
{
    /// <summary>
    /// One message of a FehlerObjekt, with the object it concerns and its number.
    /// </summary>
    public class Fehlermeldung
    {
        public string Text { get; set; }
        public object Zusatz { get; set; }
        public FehlerNummer Nummer { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
