/*
 * Tells whether a sequence exists and has at least one element, treating null as empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool HatElemente<T>(this IEnumerable<T> elemente)
        {
            // Any stops at the first element, so a long sequence is not enumerated in full.
            return elemente != null && elemente.Any();
        }
    }
}
