/*
 * Maps each reachable table name to the SQL join fragment that brings that table into a query
 * whose base rows come from ivok, with ivok itself mapped to an empty fragment. The constructor
 * fills in the same five entries for every instance. The agru, aaus and wkop fragments compare
 * against ivop columns, so they only resolve when the ivop fragment is also part of the statement.
 */
namespace ElvoNex.Datenzugriff
{
    using System.Collections.Generic;

    public class FilterJoinIvok : Dictionary<string,string>
    {
        private const string _IvopJoin =
           @"
LEFT OUTER JOIN dbo.ivop
             ON ivop_mandant  = ivok_mandant
            AND ivop_key_ivod = ivok_key_ivod
            AND ivop_key_ivok = ivok_key_ivok
";
        private const string _AgruJoin =
           @"
LEFT OUTER JOIN dbo.agru
               ON agru_mandant  = ivop_mandant
              AND agru_key_agru = ivop_key_agru
";
        private const string _AausJoin =
           @"
LEFT OUTER JOIN dbo.aaus
               ON aaus_mandant  = ivop_mandant
              AND aaus_key_agru = ivop_key_agru
              AND aaus_key_aaus = ivop_key_aaus
";
        /// <summary>
        /// wkop is reached through wezi, so one ivop row can produce several result rows when
        /// several wezi rows match it.
        /// </summary>
        private const string _WkopJoin =
           @"
LEFT OUTER JOIN dbo.wezi
               ON wezi_mandant  = ivop_mandant
              AND wezi_key_ivod = ivop_key_ivod
              AND wezi_key_ivok = ivop_key_ivok
              AND wezi_key_ivop = ivop_key_ivop
LEFT OUTER JOIN dbo.wkop
               ON wkop_mandant  = wezi_mandant
              AND wkop_key_wkop = wezi_key_wkop
";

        public FilterJoinIvok()
        {
            _ErstelleJoins();
        }

        private void _ErstelleJoins()
        {
            // Empty because the other fragments already join on ivok columns, so ivok must be
            // present in the statement without any join.
            Add("ivok", string.Empty);
            Add("ivop", _IvopJoin);
            Add("agru", _AgruJoin);
            // Joined on the position's variant, so a filter on aaus matches only that variant.
            Add("aaus", _AausJoin);
            Add("wkop", _WkopJoin);
        }
    }
}
