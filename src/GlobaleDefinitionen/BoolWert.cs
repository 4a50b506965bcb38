namespace GlobaleDefinitionen
{
    /// <summary>
    /// A yes/no value of a list row that the row object holds from its creation on.
    /// </summary>
    public class BoolWert
    {
        public bool Wert { get; set; }
    }
}
