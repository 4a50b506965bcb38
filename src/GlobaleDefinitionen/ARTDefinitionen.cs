using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The columns of the article list of an order letter, by the name they are selected under.
    /// </summary>
    public class ARTDefinitionen : Dictionary<string, ListenDefinition>
    {
    }
}
