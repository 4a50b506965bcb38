/*
 * Extends IDatenMapper<AnbAusgewaehltePosition> with one void call taking a selected position and
 * a DateTime Liefertermin.
 */
using System;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
    public interface IAnbLieferterminMapper : IDatenMapper<AnbAusgewaehltePosition>
    {
        void AktualisiereLiefertermin(global::GlobaleDefinitionen.ServerParameter parameter, AnbAusgewaehltePosition ausgewaehltePosition, DateTime liefertermin);
    }
}
