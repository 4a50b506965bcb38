using System.Collections.Generic;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Joins of the NOS article selection by table key, all hanging off the stock rows in #temp
    /// (abes columns and AgruKeyLief). AbhaengigeJoins names the tables a join needs before it.
    /// </summary>
    public class FilterJoinsAbes
    {
        private const string _AgruJoin = @"
LEFT JOIN dbo.agru
    ON agru_mandant  = abes_mandant
   AND agru_key_agru = abes_key_agru
";
        private const string _AausJoin = @"
LEFT JOIN dbo.aaus
    ON aaus_mandant  = abes_mandant
   AND aaus_key_agru = abes_key_agru
   AND aaus_key_aaus = abes_key_aaus
";
        private const string _LiefJoin = @"
LEFT JOIN dbo.lief
    ON lief.lief_mandant  = abes_mandant
   AND lief.lief_key_lief = AgruKeyLief
";
        private const string _LiefBevorzugtJoin = @"
LEFT JOIN dbo.lief h
    ON h.lief_mandant  = agru_mandant
   AND h.lief_key_lief = agru_key_lief_bevorzugt
";
        private const string _FiliJoin = @"
LEFT JOIN dbo.fili
    ON fili_mandant  = abes_mandant
   AND fili_key_fili = abes_key_fili
";
        private const string _NosmJoin = @"
LEFT JOIN dbo.nosm
    ON nosm_mandant  = abes_mandant
   AND nosm_key_lief = AgruKeyLief
   AND nosm_aktiv    = 1
";
        /// <summary>
        /// The purchase price of the size position valid today: the row with the latest
        /// arek_ab not after today.
        /// </summary>
        private const string _ArekJoin = @"
LEFT JOIN dbo.arek
    ON arek_mandant  = abes_mandant
   AND arek_key_agru = abes_key_agru
   AND arek_key_aaus = abes_key_aaus
   AND arek_pos_ref  = abes_pos_ref
   AND arek_ab = (SELECT MAX(p.arek_ab) FROM dbo.arek p
                   WHERE p.arek_mandant  = abes_mandant
                     AND p.arek_key_agru = abes_key_agru
                     AND p.arek_key_aaus = abes_key_aaus
                     AND p.arek_pos_ref  = abes_pos_ref
                     AND p.arek_ab      <= GETDATE())
";
        /// <summary>
        /// The sales price of branch 0 that belongs to the purchase price row.
        /// </summary>
        private const string _ArvkJoin = @"
LEFT JOIN dbo.arvk
    ON arvk_mandant  = arek_mandant
   AND arvk_key_agru = arek_key_agru
   AND arvk_key_aaus = arek_key_aaus
   AND arvk_pos_ref  = arek_pos_ref
   AND arvk_ab       = arek_ab
   AND arvk_key_fili = 0
";

        public FilterJoinsAbes()
        {
            Joins = new Dictionary<string, string>
            {
                { "agru", _AgruJoin },
                { "aaus", _AausJoin },
                { "lief", _LiefJoin },
                { "lief h", _LiefBevorzugtJoin },
                { "fili", _FiliJoin },
                { "nosm", _NosmJoin },
                { "arek", _ArekJoin },
                { "arvk", _ArvkJoin }
            };
            AbhaengigeJoins = new Dictionary<string, List<string>>
            {
                { "lief h", new List<string> { "agru" } },
                { "arvk", new List<string> { "arek" } }
            };
        }

        public Dictionary<string, string> Joins { get; private set; }

        public Dictionary<string, List<string>> AbhaengigeJoins { get; private set; }
    }
}
