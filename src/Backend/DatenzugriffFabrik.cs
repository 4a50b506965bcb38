using System;
using ElvoNex.Datenzugriff;

namespace ElvoNex.Backend.Basis
{
    /// <summary>
    /// Creates the database access of the program's setting (see DbZugriff).
    /// </summary>
    public static class DatenzugriffFabrik
    {
        public static T Erzeuge<T>()
        {
            if (typeof(T) == typeof(IDbZugriff)) return (T)(object)new DbZugriff();
            throw new NotSupportedException(typeof(T).ToString());
        }
    }
}
