/*
 * Gives every concrete mapper one life cycle: the constructor creates the executor, a fresh error
 * object and the list-processing factory, then fills the protected statement fields through the
 * subclass hooks. Reads pass from HoleAlle or a filter method through _WandleFilterkriterien,
 * which rebuilds _FilterWandler, and _ErgaenzeStatementUmFilter to _FuelleListe, which builds one
 * object per row. Speichere and Loesche check the server parameter and keys and take their values
 * from the subclass parameter builders. _FilterWandler and _ServerParameter are per-instance state
 * that each call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text.RegularExpressions;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Base of the mappers: holds the statements a mapper defines and runs them through Abfragen.
    /// Lists are read with @Mandant of the ServerParameter and the WHERE part of the filter;
    /// Speichere inserts a new element (ElementStatus.IstNeu) and updates any other.
    /// </summary>
    public abstract class DatenMapper<T> : IDatenMapper<T> where T : IAbbildung, new()
    {
        /// <summary>
        /// The marker a statement may contain to fix where _ErgaenzeStatementUmFilter puts the
        /// filter condition.
        /// </summary>
        public const string PlatzhalterWhere = "<<PlatzhalterWhere>>";

        /// <summary>
        /// Each statement field stays null unless a subclass hook assigns it.
        /// </summary>
        protected string _SqlSelectAlle;
        protected string _SqlSelectEinen;
        protected string _SqlSelectKurzliste;
        protected string _SqlInsert;
        protected string _SqlUpdate;
        protected string _SqlDelete;
        protected string _SqlDeleteFuerFilter;

        protected FilterWandler _FilterWandler;
        /// <summary>
        /// The last server parameter a checked call received; each call overwrites it.
        /// </summary>
        protected ServerParameter _ServerParameter;

        /// <summary>
        /// Creates the processor of HoleAlleFuerFilterListenVerarbeitung.
        /// </summary>
        protected Func<DatenMapperListenVerarbeitung<T>> _ErzeugeListenVerarbeitung;

        protected DatenMapper() : this(null)
        {
        }

        protected DatenMapper(IDbZugriff dbZugriff)
        {
            // With a null dbZugriff the executor picks the default access on its first command.
            Abfragen = new AbfragenAusfuehrer(dbZugriff);
            AktuelleFehlermeldungen = new FehlerObjekt();
            // The lambda reads Abfragen when called, so an executor set later is the one list
            // processing uses.
            _ErzeugeListenVerarbeitung = () => new DatenMapperListenVerarbeitung<T> { Abfrage = Abfragen, HoleAlleFuerFilter = _HoleAlleFuerFilter };
            // Runs the subclass hooks from the base constructor, so their overrides run before any
            // subclass constructor body.
            _Initialisiere();
        }

        public IAbfragenAusfuehrer Abfragen { get; set; }

        public FehlerObjekt AktuelleFehlermeldungen { get; set; }

        public virtual void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            Abfragen.Initialisiere(dbZugriff);
        }

        public virtual T ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new T();
        }

        public T ErzeugeUndAktualisiereDatenObjektAus(IDataRecord datensatz)
        {
            // The row first builds the object, then the hook can adjust it; the base hook returns
            // it unchanged.
            return _AktualisiereDatenobjektAus(datensatz, ErzeugeDatenObjektAus(datensatz));
        }

        public virtual ObservableCollection<T> HoleAlle(ServerParameter serverParameter)
        {
            return _HoleAlleFuerFilter(serverParameter, null, _SqlSelectAlle);
        }

        public virtual ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectAlle);
        }

        public virtual ObservableCollection<T> HoleEinfacheListeFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectKurzliste);
        }

        public ObservableCollection<T> HoleAlleFuerFilterListenVerarbeitung(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            // Runs _SqlSelectAlle through the processor from _ErzeugeListenVerarbeitung, which a
            // subclass can replace, e.g. by a DatenEncMapperListenVerarbeitung that opens a key
            // around the query.
            return _ErzeugeListenVerarbeitung().Verarbeite(serverParameter, filterkriterien, _SqlSelectAlle);
        }

        public virtual void Speichere(ServerParameter serverParameter, T element)
        {
            _PruefeServerParameter(serverParameter);
            _SetzeAktuelleFehlermeldungenFuer(element);
            // Validation messages stop the save without an exception, so the caller must check
            // AktuelleFehlermeldungen; the base hook starts a fresh object, so messages of an
            // earlier call do not block.
            if (AktuelleFehlermeldungen.HatFehler()) return;
            // Key errors, unlike validation messages, throw ArgumentException.
            _PruefeSchluesselFelder(element);

            // A new object with ElementStatus.IstNeu runs _SqlInsert; Geladen or Gespeichert runs
            // _SqlUpdate, so saving the same object twice inserts once, then updates.
            string sql = element.Status == ElementStatus.IstNeu ? _SqlInsert : _SqlUpdate;
            Abfragen.FuehreStatementAus(serverParameter, _PasseStatementAn(sql), _ErstelleParameterListeFuerSpeicherung(element), CommandType.Text);
            element.Status = ElementStatus.Gespeichert;
        }

        public void SpeichereListe(ServerParameter serverParameter, IList<T> elemente)
        {
            // Stops at the first exception, leaving earlier elements saved; an invalid element is
            // skipped silently, and since the base hook resets AktuelleFehlermeldungen on each
            // Speichere, afterwards it holds only the last element's messages.
            foreach (T element in elemente) Speichere(serverParameter, element);
        }

        public virtual void Loesche(ServerParameter serverParameter, T element)
        {
            _PruefeServerParameter(serverParameter);
            _PruefeSchluesselFelder(element);
            // The element's Status is left unchanged after deletion.
            Abfragen.FuehreStatementAus(serverParameter, _PasseStatementAn(_SqlDelete), _ErstelleParameterListeFuerLoeschung(element), CommandType.Text);
        }

        /// <summary>
        /// Defines the statements; runs in the constructor and in _Initialisiere.
        /// </summary>
        protected abstract void _DefiniereGenerierteSqlStatements();

        /// <summary>
        /// Runs after _DefiniereGenerierteSqlStatements and may replace its statements.
        /// </summary>
        protected virtual void _DefiniereZusaetzlicheSqlStatements()
        {
        }

        /// <summary>
        /// Restores the statements as the mapper defines them.
        /// </summary>
        protected void _Initialisiere()
        {
            // Additional statements run second so they can overwrite generated ones.
            _DefiniereGenerierteSqlStatements();
            _DefiniereZusaetzlicheSqlStatements();
        }

        protected virtual T _AktualisiereDatenobjektAus(IDataRecord datensatz, T element)
        {
            return element;
        }

        protected virtual IDataParameter[] _ErstelleParameterListeFuerSpeicherung(T element)
        {
            return new IDataParameter[0];
        }

        protected virtual IDataParameter[] _ErstelleParameterListeFuerLoeschung(T element)
        {
            return new IDataParameter[0];
        }

        /// <summary>
        /// Throws ArgumentException when a key field of the element is not valid.
        /// </summary>
        protected virtual void _PruefeSchluesselFelder(T element)
        {
        }

        protected virtual void _SetzeAktuelleFehlermeldungenFuer(T element)
        {
            AktuelleFehlermeldungen = new FehlerObjekt();
        }

        protected void _ErweitereAktuelleFehlermeldungenUm(string meldung)
        {
            AktuelleFehlermeldungen.Add(meldung, null);
        }

        /// <summary>
        /// Adapts a statement before it runs.
        /// </summary>
        protected virtual string _PasseStatementAn(string statement)
        {
            return statement;
        }

        protected void _PruefeServerParameter(ServerParameter serverParameter)
        {
            if (serverParameter == null) throw new ArgumentNullException("serverParameter");
            _ServerParameter = serverParameter;
        }

        /// <summary>
        /// Converts the filter into _FilterWandler and adds @Mandant of the ServerParameter.
        /// </summary>
        protected void _WandleFilterkriterien(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            _PruefeServerParameter(serverParameter);
            _FilterWandler = new FilterWandler();
            _FilterWandler.Wandle(filterkriterien);
            // Overwrites any @Mandant the filter produced, so the client always comes from the
            // server parameter.
            _FilterWandler.Parameterliste["@Mandant"] = serverParameter.Mandant;
        }

        protected Dictionary<string, object> _ErstelleParameterliste()
        {
            return _FilterWandler.Parameterliste;
        }

        /// <summary>
        /// Puts the condition of _FilterWandler in place of &lt;&lt;PlatzhalterWhere&gt;&gt;, or appends it to
        /// a statement without that placeholder: led by AND after a WHERE, else by WHERE.
        /// </summary>
        protected string _ErgaenzeStatementUmFilter(string sql)
        {
            int stelle = sql.IndexOf(PlatzhalterWhere, StringComparison.Ordinal);
            string bedingung = string.Empty;
            // A missing or empty condition leaves bedingung empty, so a placeholder is simply
            // removed.
            if (_FilterWandler != null && !string.IsNullOrEmpty(_FilterWandler.WhereStatement))
            {
                // Only text before the placeholder is searched, as a whole word in any case; a
                // WHERE in a subquery there also counts.
                bool nachWhere = Regex.IsMatch(stelle < 0 ? sql : sql.Substring(0, stelle), @"\bWHERE\b", RegexOptions.IgnoreCase);
                bedingung = (nachWhere ? " AND " : " WHERE ") + _FilterWandler.WhereStatement;
            }
            // E.g. "SELECT * FROM dbo.aaus WHERE aaus_mandant = @Mandant" with condition
            // "aaus_farbe = @F" gets " AND aaus_farbe = @F" appended, while "SELECT * FROM x
            // <<PlatzhalterWhere>> ORDER BY y" becomes "SELECT * FROM x  WHERE aaus_farbe = @F
            // ORDER BY y".
            return stelle < 0 ? sql + bedingung : sql.Replace(PlatzhalterWhere, bedingung);
        }

        protected ObservableCollection<T> _HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string sql)
        {
            _WandleFilterkriterien(serverParameter, filterkriterien);
            string statement = _ErgaenzeStatementUmFilter(sql);
            // Parameters come from the converted filter, @Mandant included.
            return _FuehreSqlStatementAus(serverParameter, Abfragen.ErzeugeParameterAus(_FilterWandler.Parameterliste), statement);
        }

        protected ObservableCollection<T> _FuehreSqlStatementAus(ServerParameter serverParameter, string sql)
        {
            // Only @Mandant is bound, so the statement may use no other parameter.
            return _FuehreSqlStatementAus(serverParameter, new[] { Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) }, sql);
        }

        protected ObservableCollection<T> _FuehreSqlStatementAus(ServerParameter serverParameter, IDataParameter[] parameter, string sql)
        {
            var ergebnis = new ObservableCollection<T>();
            _FuelleListe(serverParameter, sql, parameter, ergebnis);
            return ergebnis;
        }

        protected IList<T> _HoleElementeFuer(ServerParameter serverParameter, string sql, IDataParameter[] parameter)
        {
            return _FuehreSqlStatementAus(serverParameter, parameter, sql);
        }

        protected void _FuelleListe(ServerParameter serverParameter, string sql, IDataParameter[] parameter, IList<T> ergebnisliste)
        {
            _PruefeServerParameter(serverParameter);
            // _PasseStatementAn is the subclass hook for rewriting the text, for instance with
            // EncryptionMapperHelper.PasseStatementAn; the reader is disposed once the list is
            // filled.
            using (IDataReader reader = Abfragen.ErstelleReader(serverParameter, _PasseStatementAn(sql), parameter, CommandType.Text))
                _LiesDatenInListeAus(reader, ergebnisliste);
        }

        /// <summary>
        /// Each row goes through ErzeugeUndAktualisiereDatenObjektAus; subclasses may override this
        /// to read rows differently.
        /// </summary>
        protected virtual void _LiesDatenInListeAus(IDataReader reader, IList<T> ergebnisliste)
        {
            while (reader.Read()) ergebnisliste.Add(ErzeugeUndAktualisiereDatenObjektAus(reader));
        }

        /// <summary>
        /// Delegates to AbfragenAusfuehrer.LiesWert so mappers and executor share NULL and
        /// conversion rules.
        /// </summary>
        protected TWert _ErmittleWert<TWert>(IDataRecord datensatz, string spalte)
        {
            return AbfragenAusfuehrer.LiesWert<TWert>(datensatz, spalte);
        }
    }
}
