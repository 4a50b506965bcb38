/*
 * Supplies Artikelverwaltung data mappers by interface type through two generic Erzeuge methods.
 * The parameterless overload compares the requested type against a chain of interfaces and invokes
 * the matching static factory delegate. With the default delegates, each call builds a new
 * instance; Reset puts every delegate back to that default. The overload taking ServerParameter
 * and IDbZugriff first reads a bool option from the database. It then uses that option to choose
 * between an Enc implementation and a plain one for three interfaces.
 */
using System;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen;
using ElvoNex.GlobaleDefinitionen.Basis.Backend.Datenzugriff;

namespace ElvoNex.Datenzugriff.Artikelverwaltung
{
    public static class DatenMapperFabrik
    {
        /// <summary>
        /// Each field holds the delegate that Erzeuge&lt;T&gt;() calls for one interface. The
        /// fields are internal and not readonly, so code in the same assembly can assign another
        /// factory, and every later caller gets that factory until Reset runs.
        /// </summary>
        internal static Func<IArtikelMapper> _ArtikeldatenMapper = () => new ArtikeldatenMapper();
        internal static Func<IArtikelSortimentMapper> _ArtikelSortimentMapper = () => new ArtikelSortimentMapper();
        internal static Func<IBafsMapper> _BafsMapper = () => new BafsMapper();
        internal static Func<IBplaMapper> _BplaMapper = () => new BplaMapper();
        internal static Func<IEpArtikelAnfrageMapper> _EpArtikelAnfrageMapper = () => new EpArtikelAnfrageMapper();
        internal static Func<IFwgrMapper> _FwgrMapper = () => new FwgrMapper();
        internal static Func<ILogFilialErmittlerMapper> _LogFilialErmittlerMapper = () => new LogFilialErmittlerMapper();
        internal static Func<IManuelleArtikelMapper> _ManuelleArtikelMapper = () => new ManuelleArtikelMapper();
        internal static Func<INoseMapper> _NoseMapper = () => new NoseMapper();
        internal static Func<INoslMapper> _NoslMapper = () => new NoslMapper();

        internal static Func<IOffeneArtikelAuftragsPositionErmittler> _OffeneArtikelAuftragsPositionErmittler
            = () => new OffeneArtikelAuftragsPositionErmittler();

        internal static Func<IOffeneDisposMapper> _OffeneDisposMapper = () => new OffeneDisposMapper();
        internal static Func<ISchaufensterArtikelMapper> _SchaufensterArtikelMapper = () => new SchaufensterArtikelMapper();
        internal static Func<ITfLieferscheinMapper> _TfLieferscheinMapper = () => new TfLieferscheinMapper();
        internal static Func<ITrfsPositionMapper> _TrfsPositionMapper = () => new TrfsPositionMapper();

        /// <summary>
        /// Reassigns all fifteen delegates to the same defaults as the field initializers. A
        /// delegate field added above needs a matching line here, or Reset leaves a replaced
        /// factory in place.
        /// </summary>
        public static void Reset()
        {
            _ArtikeldatenMapper = () => new ArtikeldatenMapper();
            _ArtikelSortimentMapper = () => new ArtikelSortimentMapper();
            _BafsMapper = () => new BafsMapper();
            _BplaMapper = () => new BplaMapper();
            _EpArtikelAnfrageMapper = () => new EpArtikelAnfrageMapper();
            _FwgrMapper = () => new FwgrMapper();
            _LogFilialErmittlerMapper = () => new LogFilialErmittlerMapper();
            _ManuelleArtikelMapper = () => new ManuelleArtikelMapper();
            _NoseMapper = () => new NoseMapper();
            _NoslMapper = () => new NoslMapper();
            _OffeneArtikelAuftragsPositionErmittler = () => new OffeneArtikelAuftragsPositionErmittler();
            _OffeneDisposMapper = () => new OffeneDisposMapper();
            _SchaufensterArtikelMapper = () => new SchaufensterArtikelMapper();
            _TfLieferscheinMapper = () => new TfLieferscheinMapper();
            _TrfsPositionMapper = () => new TrfsPositionMapper();
        }

        /// <summary>
        /// Reads the option before testing T, so every call opens an OptiImplementation, even one
        /// for an unsupported type. Such a call can therefore fail with the lookup's exception
        /// instead of NotSupportedException. The value is not cached, so two calls read the option
        /// twice.
        /// </summary>
        public static T Erzeuge<T>(ServerParameter serverParameter, IDbZugriff dbZugriff)
        {
            bool istDieDbVerschluesslt = _IstDieDbVerschluesselt(serverParameter, dbZugriff);
            // Only these three interfaces are served here. Any other T, including the interfaces
            // handled by the parameterless overload, throws NotSupportedException carrying the
            // type name.
            if (typeof(T) == typeof(IAuswahlMapper)) return (T)_ErzeugeAuswahlMapper(istDieDbVerschluesslt);
            if (typeof(T) == typeof(IRetourePositionMapper)) return (T)_ErzeugeRetourePositionMapper(istDieDbVerschluesslt);
            if (typeof(T) == typeof(IAnbPositionsMapperStatementFabrik)) return (T)(object)_ErstelleAnbPositionsMapperStatementFabrik(istDieDbVerschluesslt);
            throw new NotSupportedException(typeof(T).ToString());
        }

        private static IAnbPositionsMapperStatementFabrik _ErstelleAnbPositionsMapperStatementFabrik(bool istDieDbVerschluesslt)
        {
            // Example: an option value of true yields AnbPositionsMapperEncStatementFabrik, and
            // false yields the plain AnbPositionsMapperStatementFabrik.
            if (istDieDbVerschluesslt) return new AnbPositionsMapperEncStatementFabrik();
            return new AnbPositionsMapperStatementFabrik();
        }

        /// <summary>
        /// Any exception while reading the option is logged and rethrown, so a failed lookup
        /// yields an error instead of the plain variants.
        /// </summary>
        private static bool _IstDieDbVerschluesselt(ServerParameter serverParameter, IDbZugriff dbZugriff)
        {
            bool istDieDbVerschluesselt = false;
            try
            {
                // A fresh OptiImplementation is created and initialised with the caller's
                // IDbZugriff on every lookup, so the read goes through that same access object.
                OptiImplementation optiImplementation = new OptiImplementation();
                optiImplementation.InitialisiereImplementation(dbZugriff);
                // Key 5010 is read with false as the default, so the plain variants are chosen
                // whenever HoleBoolWertMitDefault falls back to that default.
                istDieDbVerschluesselt = optiImplementation.HoleBoolWertMitDefault(serverParameter, 5010, false);
            }
            catch (Exception exception)
            {
                // A null UserId is logged as "User". The bare throw keeps the original exception
                // and its stack trace.
                LogSchreiber.SchreibeException(exception, serverParameter.UserId ?? "User", "IPOS");
                throw;
            }
            return istDieDbVerschluesselt;
        }

        public static T Erzeuge<T>()
        {
            // The (T)(object) cast is needed because a concrete interface cannot be converted to
            // an open T directly. The type comparison is exact, so asking for a base or derived
            // interface of these falls through to the exception.
            if (typeof(T) == typeof(IArtikelMapper)) return (T)(object)_ArtikeldatenMapper();
            if (typeof(T) == typeof(IArtikelSortimentMapper)) return (T)(object)_ArtikelSortimentMapper();
            if (typeof(T) == typeof(IBafsMapper)) return (T)(object)_BafsMapper();
            if (typeof(T) == typeof(IBplaMapper)) return (T)(object)_BplaMapper();
            if (typeof(T) == typeof(IEpArtikelAnfrageMapper)) return (T)(object)_EpArtikelAnfrageMapper();
            if (typeof(T) == typeof(IFwgrMapper)) return (T)(object)_FwgrMapper();
            if (typeof(T) == typeof(ILogFilialErmittlerMapper)) return (T)(object)_LogFilialErmittlerMapper();
            if (typeof(T) == typeof(IManuelleArtikelMapper)) return (T)(object)_ManuelleArtikelMapper();
            if (typeof(T) == typeof(INoseMapper)) return (T)(object)_NoseMapper();
            if (typeof(T) == typeof(INoslMapper)) return (T)(object)_NoslMapper();
            if (typeof(T) == typeof(IOffeneArtikelAuftragsPositionErmittler)) return (T)(object)_OffeneArtikelAuftragsPositionErmittler();
            if (typeof(T) == typeof(IOffeneDisposMapper)) return (T)(object)_OffeneDisposMapper();
            if (typeof(T) == typeof(ISchaufensterArtikelMapper)) return (T)(object)_SchaufensterArtikelMapper();
            if (typeof(T) == typeof(ITfLieferscheinMapper)) return (T)(object)_TfLieferscheinMapper();
            if (typeof(T) == typeof(ITrfsPositionMapper)) return (T)(object)_TrfsPositionMapper();
            throw new NotSupportedException(typeof(T).ToString());
        }

        private static object _ErzeugeAuswahlMapper(bool istDieDbVerschluesslt)
        {
            // Same switch as for the statement factory: true gives AuswahlEncMapper and false
            // gives AuswahlMapper. Returning object lets Erzeuge cast straight to T.
            if (istDieDbVerschluesslt) return new AuswahlEncMapper();
            return new AuswahlMapper();
        }

        private static object _ErzeugeRetourePositionMapper(bool istDieDbVerschluesslt)
        {
            // True gives RetourePositionEncMapper, and false gives RetourePositionMapper.
            if (istDieDbVerschluesslt) return new RetourePositionEncMapper();
            return new RetourePositionMapper();
        }
    }
}
