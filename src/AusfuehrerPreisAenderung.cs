/*
 * Applies price changes for a list of AnbPosition entries through two executors, a dispo change
 * and a WE price change, which Initialisiere gives the same IDbZugriff. For each position the
 * dispo change runs first, and the WE change runs only if the dispo change reported no error. The
 * first FehlerObjekt with an error stops the whole loop and is returned, and positions handled
 * before it stay processed. Each executor receives a parameter object whose Positionen list holds
 * one entry per element of the position's Groessen, with the position-level fields copied into
 * every entry.
 */
using System.Collections.Generic;
using System.Linq;

using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AusfuehrerPreisAenderung : IAusfuehrerPreisAenderung
    {
        private readonly IAusfuehrerDispoAenderung _AusfuehrerDispoAenderung;
        private readonly IAusfuehrerWePreisAenderung _AusfuehrerWePreisAenderung;

        /// <summary>
        /// Wires in the concrete executors. The other constructor accepts any implementations of
        /// the two executor interfaces.
        /// </summary>
        public AusfuehrerPreisAenderung() : this(new AusfuehrerDispoAenderung(), new AusfuehrerWePreisAenderung())
        { }

        public AusfuehrerPreisAenderung
            (IAusfuehrerDispoAenderung ausfuehrerDispoAenderung, IAusfuehrerWePreisAenderung ausfuehrerWePreisAenderung)
        {
            _AusfuehrerDispoAenderung = ausfuehrerDispoAenderung;
            _AusfuehrerWePreisAenderung = ausfuehrerWePreisAenderung;
        }

        public void Initialisiere(IDbZugriff dbZugriff)
        {
            _AusfuehrerDispoAenderung.InitialisiereAusfuehrer(dbZugriff);
            _AusfuehrerWePreisAenderung.InitialisiereAusfuehrer(dbZugriff);
        }

        public FehlerObjekt AktualisierePreiseFuer(ServerParameter parameter, IList<AnbPosition> positionen)
        {
            // A null list counts as nothing to do and yields a fresh FehlerObjekt. An empty list
            // gives the same result, because the loop never runs.
            if (positionen == null) return new FehlerObjekt();
            FehlerObjekt fehler = new FehlerObjekt();
            foreach (AnbPosition position in positionen)
            {
                fehler = _AktualisierePreiseFuer(parameter, position);
                // Example: with three positions where the second fails, the third is never touched
                // and the second's FehlerObjekt is returned. When none fail, the last position's
                // result is returned.
                if (fehler.HatFehler()) return fehler;
            }
            return fehler;
        }

        private FehlerObjekt _AktualisierePreiseFuer(ServerParameter parameter, AnbPosition position)
        {
            FehlerObjekt fehler = _AktualisiereDispoPreisFuer(parameter, position);
            if (fehler.HatFehler()) return fehler;
            return _AktualisiereWePreisFuer(parameter, position);
        }

        private FehlerObjekt _AktualisiereDispoPreisFuer(ServerParameter parameter, AnbPosition position)
        {
            // A position without a positive BestellNr skips the dispo change and counts as
            // success, so the WE change still runs for it.
            if (position.BestellNr <= 0) return new FehlerObjekt();
            IBuchungsparameterDispoAenderung klasse = _ErstelleSpParameterFuerDispoAenderungAus(position);
            // The executor's Buchungsfehler is passed back unchanged as the result of this step.
            BuchungsergebnisDispoAenderung ergebnis = _AusfuehrerDispoAenderung.Execute(parameter, klasse);
            return ergebnis.Buchungsfehler;
        }

        private IBuchungsparameterDispoAenderung _ErstelleSpParameterFuerDispoAenderungAus(AnbPosition position)
        {
            // Order-level keys and the currency sit on the parameter object, while Positionen
            // carries the per-size prices. LfdNr is cast to int to fit the parameter.
            return new BuchungsparameterDispoAenderung
            {
                KeyAgru = position.KeyAgru,
                KeyAaus = position.KeyAaus,
                BestNr = position.BestellNr,
                LfdNr = (int) position.LfdNr,
                Waehrung = position.Waehrung,
                Positionen = _ErstellePositionenFuerDispoAenderungAus(position)
            };
        }

        /// <summary>
        /// Select over Groessen keeps their order and yields one entry per size. An empty Groessen
        /// gives an empty list, and a null one makes Select throw.
        /// </summary>
        private IList<BuchungsparameterDispoAenderungPosition> _ErstellePositionenFuerDispoAenderungAus
            (AnbPosition position) => position.Groessen.Select(groesse => _ErstellePositionFuerDispoAenderungAus(position, groesse)).ToList();

        private BuchungsparameterDispoAenderungPosition
            _ErstellePositionFuerDispoAenderungAus(AnbPosition position, AnbPositionGroesse groesse)
        {
            // KeyFili and Kurs come from the position and are repeated in every size entry. The
            // size's VkSoll is stored as VkSollBrutto, and its KeyPrak is passed along.
            return new BuchungsparameterDispoAenderungPosition
            {
                KeyFili = position.KeyFili,
                PosRef = groesse.PosRef,
                EkLief = groesse.EkLief,
                Kurs = position.Kurs,
                EkNetto = groesse.EkNetto,
                EkBrutto = groesse.EkBrutto,
                EkKosten = groesse.EkKosten,
                VkSollBrutto = groesse.VkSoll,
                KeyPrak = groesse.KeyPrak
            };
        }

        private FehlerObjekt _AktualisiereWePreisFuer(ServerParameter parameter, AnbPosition position)
        {
            // A KeyWkop of 0 skips the WE change and returns success.
            if (position.KeyWkop == 0) return new FehlerObjekt();
            IBuchungsparameterWePreisAenderung klasse = _ErstelleSpParameterFuerWePreisAenderungAus(position);
            BuchungsergebnisWePreisAenderung ergebnis = _AusfuehrerWePreisAenderung.Execute(parameter, klasse);
            return ergebnis.Buchungsfehler;
        }

        private IBuchungsparameterWePreisAenderung _ErstelleSpParameterFuerWePreisAenderungAus(AnbPosition position)
        {
            return new BuchungsparameterWePreisAenderung
            {
                KeyAgru = position.KeyAgru,
                KeyAaus = position.KeyAaus,
                KeyWkop = position.KeyWkop,
                Positionen = _ErstellePositionenFuerWePreisAenderungAus(position)
            };
        }

        private IList<BuchungsparameterWePreisAenderungPosition> _ErstellePositionenFuerWePreisAenderungAus
            (AnbPosition position)
            => position.Groessen.Select(groesse => _ErstellePositionFuerWePreisAenderungAus(position, groesse)).ToList();

        private BuchungsparameterWePreisAenderungPosition
            _ErstellePositionFuerWePreisAenderungAus(AnbPosition position, AnbPositionGroesse groesse)
        {
            // Same fields as the dispo entry, except that the size's KeyWpag takes the place of
            // KeyPrak.
            return new BuchungsparameterWePreisAenderungPosition
            {
                KeyFili = position.KeyFili,
                PosRef = groesse.PosRef,
                EkLief = groesse.EkLief,
                Kurs = position.Kurs,
                EkNetto = groesse.EkNetto,
                EkBrutto = groesse.EkBrutto,
                EkKosten = groesse.EkKosten,
                VkSollBrutto = groesse.VkSoll,
                KeyWpag = groesse.KeyWpag
            };
        }
    }
}
