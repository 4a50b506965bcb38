using System;
using ElvoNex.Datenzugriff;

namespace ElvoNex.Backend.Basis
{
    /// <summary>
    /// Hands out the basic data-access objects of the backend.
    /// </summary>
    public static class DatenMapperFabrikBackendBasis
    {
        public static T Erzeuge<T>()
        {
            if (typeof(T) == typeof(IAbfragenAusfuehrer)) return (T)(object)new AbfragenAusfuehrer();
            if (typeof(T) == typeof(IOptiMapper)) return (T)(object)new OptiMapper();
            throw new NotSupportedException(typeof(T).ToString());
        }
    }
}
