/*
 * Creates the database parameters that match the WHERE fragments from
 * IAnbPositionsMapperFilterErsteller. It takes the names from that builder, so the text and the
 * bound values share one definition. Each method starts with @Mandant and then adds parameters
 * under the same conditions and numbering that the matching filter method uses. _ErstelleParameter
 * types string values by name prefix. Initialiisere must be called before any method here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Implementationen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    public class AnbPositionsParameterErsteller : IAnbPositionsParameterErsteller
    {
        IAnbPositionsMapperFilterErsteller _FilterErsteller;
        IAbfragenAusfuehrer _Abfrage;

        public void Initialiisere(IAbfragenAusfuehrer abfrage, IAnbPositionsMapperFilterErsteller filterErsteller)
        {
            _FilterErsteller = filterErsteller;
            _Abfrage = abfrage;
        }

        public IDataParameter[] ErstelleFuer(ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen)
        {
            int n = 0;
            var datenbankParameters = new List<IDataParameter> {_Abfrage.ErzeugeParameter("@Mandant", parameter.Mandant)};

            foreach (var position in positionen)
            {
                datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.BpagBestellNr, n), position.BestellNr));
                datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.BpagLfdNr, n), position.LaufendeNr));
                datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.WpagBestellNr, n), position.BestellNr));
                datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.WpagLfdNr, n), position.LaufendeNr));
                
                n++;
            }
            return datenbankParameters.ToArray();
        }

        /// <summary>
        /// Mirrors the filter builders' conditions, so that each placeholder appearing in the
        /// generated SQL has a value. Parameters the SQL does not use are still allowed in the
        /// array.
        /// </summary>
        public IDataParameter[] ErstelleFuer(ServerParameter parameter, AnbAuftragsauswahlFilterParameter filter)
        {
            var datenbankParameters = new List<IDataParameter> { _Abfrage.ErzeugeParameter("@Mandant", parameter.Mandant) };


            if (filter.KeyLief > 0)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.KeyLief, filter.KeyLief));
            }

            if (filter.KeyAgru > 0)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.KeyAgru, filter.KeyAgru));
            }
            if (filter.KeySaison > 0)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.KeySaison, filter.KeySaison));
            }
            if (filter.KeyDisposaison > 0)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.KeyDisposaison, filter.KeyDisposaison));
            }

            if (filter.KeyFili > 0)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.KeyFili, filter.KeyFili));
            }

            if (!string.IsNullOrEmpty(filter.Bestellnummer))
            {
                // LIKE values are passed through AlsSuchString and then PasseAnFuerInSuche. The
                // document number below gets only the second step.
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.BestellNr, _UeberarbeiteFilterwertFuerInSuche(filter.Bestellnummer)));
            }

            if (!string.IsNullOrEmpty(filter.Modell))
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.Modell, _UeberarbeiteFilterwertFuerInSuche(filter.Modell)));
            }
            if (filter.LieferterminVon != null)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.LieferterminVon, filter.LieferterminVon));
            }

            if (filter.LieferterminBis != null)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.LieferterminBis, filter.LieferterminBis));
            }

            if (filter.Status != null)
            {
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.Status, filter.Status));
            }

            if (!string.IsNullOrEmpty(filter.Belegnummer))
            {
                // The same search value is bound under three names. The @N0 names are typed as
                // Unicode by _ErstelleParameter, and @BelegNr as ANSI.
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.BelegNr, filter.Belegnummer.PasseAnFuerInSuche()));
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.N0BelegNr, filter.Belegnummer.PasseAnFuerInSuche()));
                datenbankParameters.Add(_ErstelleParameter(_FilterErsteller.N0DesAdvBelegNr, filter.Belegnummer.PasseAnFuerInSuche()));
            }

            return datenbankParameters.ToArray();
        }

        private string _UeberarbeiteFilterwertFuerInSuche(string wert)
        {
            string neuerWert = wert.AlsSuchString();
                neuerWert = neuerWert.PasseAnFuerInSuche();
            return neuerWert;
        }

        /// <summary>
        /// n counts every position, including those that add no parameter. The suffixes therefore
        /// stay aligned with the index i in the WE-number filters. A position with neither key adds
        /// nothing, and its filter term is "1 = 0".
        /// </summary>
        public IDataParameter[] ErstelleFuerPostionenOhneAuftrag(ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen)
        {
            int n = 0;
            var datenbankParameters = new List<IDataParameter> { _Abfrage.ErzeugeParameter("@Mandant", parameter.Mandant) };

            foreach (var position in positionen)
            {
                if (position.KeyAgru > 0)
                {
                    datenbankParameters.Add(_Abfrage.ErzeugeParameter(string.Format("{0}{1}", _FilterErsteller.KeyAgru, n), position.KeyAgru));
                }

                if (position.BestellNr > 0)
                {
                    datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.BpagBestellNr, n), position.BestellNr));
                    datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.BpagLfdNr, n), position.LaufendeNr));
                    datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.WpagBestellNr, n), position.BestellNr));
                    datenbankParameters.Add(_ErstelleParameter(string.Format("{0}{1}", _FilterErsteller.WpagLfdNr, n), position.LaufendeNr));
                }

                if (position.KeyWkop > 0 && position.KeyWpar > 0)
                {
                    datenbankParameters.Add(_Abfrage.ErzeugeParameter(string.Format("{0}{1}", _FilterErsteller.KeyWkop, n), position.KeyWkop));
                    datenbankParameters.Add(_Abfrage.ErzeugeParameter(string.Format("{0}{1}", _FilterErsteller.KeyWpar, n), position.KeyWpar));
                }

                n++;
            }

            return datenbankParameters.ToArray();
        }

        public IDataParameter[] ErstelleFuerDesAdv(ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen)
        {
            int n = 0;
            var datenbankParameters = new List<IDataParameter> { _Abfrage.ErzeugeParameter("@Mandant", parameter.Mandant) };

            foreach (var position in positionen)
            {
                datenbankParameters.Add(_Abfrage.ErzeugeParameter(string.Format("{0}{1}", _FilterErsteller.KeyDadk, n), position.KeyDadk));
                n++;
            }

            return datenbankParameters.ToArray();
        }

        IDataParameter _ErstelleParameter(string name, object wert)
        {
            var stringWert = wert as string;

            if (stringWert == null)
            {
                return _Abfrage.ErzeugeParameter(name, wert);
            }
            return _Abfrage.ErzeugeStringParameter(name, wert
                , name.Left(3).Equals("@N0") ? DbType.String : DbType.AnsiString
                , ((string)wert).Length);
        }
   }
}
