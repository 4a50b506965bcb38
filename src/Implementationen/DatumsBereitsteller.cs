using System;

namespace Implementationen
{
    /// <summary>
    /// The current time for the program's writes.
    /// </summary>
    public static class DatumsBereitsteller
    {
        public static DateTime Jetzt()
        {
            return DateTime.Now;
        }
    }
}
