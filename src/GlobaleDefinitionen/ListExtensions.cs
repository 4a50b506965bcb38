/*
 * Lets any IList take a whole sequence, adding its elements one by one in order.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public static class ListExtensions
    {
        public static void AddRange<T>(this IList<T> liste, IEnumerable<T> elemente)
        {
            foreach (T element in elemente) liste.Add(element);
        }
    }
}
