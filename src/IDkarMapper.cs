/*
 * Declares the mapper contract for Dkar, a type from ElvoNex.Tools.Datenbasis.
 */
using ElvoNex.Tools.Datenbasis;

namespace ElvoNex.Datenzugriff
{
    public interface IDkarMapper : IDatenMapper<Dkar>
    {
    }
}
