// Part of the SQL Server stand-in (see StandInFabrik.cs): a piece of T-SQL text.
namespace ElvoNex.SqlServerStandIn
{
    public enum TokenArt
    {
        Wort,
        Zahl,
        Text,
        Variable,
        Temp,
        Bezeichner,
        Symbol
    }

    public class Token
    {
        public Token(TokenArt art, string text, bool leerVorher)
        {
            Art = art;
            Text = text;
            LeerVorher = leerVorher;
        }

        public TokenArt Art { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Whether white space stood before the token.
        /// </summary>
        public bool LeerVorher { get; set; }

        public bool Ist(string wort)
        {
            return (Art == TokenArt.Wort || Art == TokenArt.Symbol) && string.Equals(Text, wort, System.StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
