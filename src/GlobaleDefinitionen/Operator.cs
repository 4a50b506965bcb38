namespace GlobaleDefinitionen
{
    /// <summary>
    /// Comparison operators of a Filterkriterium, as they are written in SQL.
    /// </summary>
    public static class Operator
    {
        public const string Gleich = "=";
        public const string Ungleich = "<>";
        public const string GroesserAls = ">";
        public const string GroesserGleich = ">=";
        public const string KleinerAls = "<";
        public const string KleinerGleich = "<=";
        public const string Like = "LIKE";
        public const string SelectIn = "IN";
    }
}
