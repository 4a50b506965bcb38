/*
 * Maps rows of dbo.imda, keyed by record number, import number, import type and mandant, to Imda
 * objects and back. Beyond the DatenMapper base it adds three queries: a filtered list for
 * follow-up processing, a count of status-0 records, and a status update for one record. The count
 * runs through an IZweiWerteMapper, which the parameterless constructor creates itself and the
 * other constructor takes from the caller. The status update stamps its edit date from the
 * replaceable _AktuellesDatum clock. The custom queries share one selection of import types and
 * data prefixes, with one difference for import type 2.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class ImdaMapper : DatenMapper <Imda>, IImdaMapper
    {
        #region konstanten

        private const string _SelectAnzahl = 
@"SELECT 'imda' as Text, Count(*) as Wert
 FROM dbo.imda
 WHERE imda_mandant = @ImdaMandant
    AND imda_Status = @ImdaStatus
    AND ((imda_Importtyp = 1 AND imda_Daten LIKE '@Object=kabp,%')
     OR  (imda_Importtyp = 2 AND imda_Daten LIKE 'ZXOSC_IMP_TransactionDetail%')
     OR  (imda_Importtyp = 6 AND (imda_Daten LIKE 'V*%' OR imda_Daten LIKE 'R*%')))";

        /// <summary>
        /// Uses the same type and prefix selection for any status. The
        /// &lt;&lt;PlatzhalterWhere&gt;&gt; marker sits between the mandant condition and the type
        /// conditions, and the text goes to _HoleAlleFuerFilter together with the filter list. Rows
        /// come grouped by import type, with the highest import number first and, within one
        /// import, ascending record number.
        /// </summary>
        private const string _SqlDatenFuerNachbearbeitung = @"SELECT * FROM dbo.imda
 WHERE imda_mandant = @Mandant
 <<PlatzhalterWhere>>
   AND ((imda_Importtyp = 1 AND imda_Daten LIKE '@Object=kabp,%')
    OR  (imda_Importtyp = 2 AND (imda_Daten LIKE 'ZXOSC_IMP_TransactionHeader%' OR imda_Daten LIKE 'ZXOSC_IMP_TransactionDetail%'))
    OR  (imda_Importtyp = 6 AND (imda_Daten LIKE 'V*%' OR imda_Daten LIKE 'R*%')))
 ORDER BY imda_mandant, imda_Importtyp, imda_ImportNr DESC, imda_Satznr ASC, imda_Status
";

        /// <summary>
        /// Changes only status, editor and edit date; the four key columns select exactly one
        /// record.
        /// </summary>
        private const string _SqlUpdateStatus = @"UPDATE dbo.imda
   SET imda_Status  = @ImdaStatus,
       imda_editor  = @ImdaEditor,
       imda_editdat = @ImdaEditdat
 WHERE imda_Satznr    = @ImdaSatznr
   AND imda_ImportNr  = @ImdaImportNr
   AND imda_Importtyp = @ImdaImporttyp
   AND imda_mandant   = @ImdaMandant";

        #endregion

        #region felder

        /// <summary>
        /// Runs the count query; it is set once in the constructor.
        /// </summary>
        private readonly IZweiWerteMapper _ZweiWerteMapper;

        #endregion

        #region konstruktoren

        public ImdaMapper()
            : this( new ZweiWerteMapper() )
        {
        }

        /// <summary>
        /// Clock for the edit date written by SetzeStatusFuer. It is internal, so code in the same
        /// assembly can replace it, and it is called anew for each parameter list. The
        /// parameterless constructor chains to the other one, so the field is initialised either
        /// way.
        /// </summary>
        internal Func <DateTime> _AktuellesDatum = () => DateTime.Now;

        public ImdaMapper(IZweiWerteMapper zwm)
        {
            _ZweiWerteMapper = zwm;
        }

        #endregion

        #region abgeleitete Methoden

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = "SELECT imda_mandant FROM dbo.imda WHERE imda_mandant = @Mandant";
        }

        #endregion

        #region öffentliche Schnittstelle (jenseits der Basismethoden)

        /// <summary>
        /// Ruft die Edifact-Datensätze aus der Tabelle imda für die Nachbearbeitung ab.
        /// </summary>
        public ObservableCollection <Imda> HoleAlleFuerNachbearbeitung(ServerParameter serverParameter, IList <Filterkriterium> filter)
        {
            return _HoleAlleFuerFilter( serverParameter, filter, _SqlDatenFuerNachbearbeitung );
        }

        public int HoleAnzahl(ServerParameter serverParameter)
        {
            // The COUNT query has no GROUP BY, so it yields one row even when nothing matches.
            // Index 0 relies on the two-value mapper passing that row back, and its Wert is the
            // count, which is 0 when there are no matches.
            var zwei = _ZweiWerteMapper.HoleAlleFuer( serverParameter, _ErzeugeParameterFuerAnzahl( serverParameter ), _SelectAnzahl );
            return zwei[ 0 ].Wert;
        }

        private IDataParameter[] _ErzeugeParameterFuerAnzahl( ServerParameter serverParameter )
        {
            return new IDataParameter[]
                       {
                           Abfragen.ErzeugeParameter( "@ImdaMandant", serverParameter.Mandant ),
                           Abfragen.ErzeugeParameter("@ImdaStatus", 0)
                       };
        }

        /// <summary>
        /// Sets the status of the record given by import type, import number and record number
        /// within the caller's mandant, stamping the caller's editor and the current clock value.
        /// It returns AktuelleFehlermeldungen as it stands after the statement, or an empty
        /// FehlerObjekt when that property is null.
        /// </summary>
        public FehlerObjekt SetzeStatusFuer(ServerParameter serverParameter, byte status, byte importTyp, int importNummer, int satzNummer)
        {
            _FuehreSqlStatementAus( serverParameter, _ErzeugeParameter( serverParameter, status, importTyp, importNummer, satzNummer ), _SqlUpdateStatus );

            return AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        private IDataParameter[] _ErzeugeParameter(ServerParameter serverParameter, byte status, byte importTyp, int importNummer, int satzNummer)
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter("@ImdaStatus", status),
                           Abfragen.ErzeugeParameter("@ImdaEditor", serverParameter.Editor),
                           Abfragen.ErzeugeParameter("@ImdaEditdat", _AktuellesDatum()),
                           Abfragen.ErzeugeParameter("@ImdaSatznr", satzNummer),
                           Abfragen.ErzeugeParameter("@ImdaImportNr", importNummer),
                           Abfragen.ErzeugeParameter("@ImdaImporttyp", importTyp),
                           Abfragen.ErzeugeParameter("@ImdaMandant", serverParameter.Mandant),
                       };
        }

        #endregion

        #region generiertes SQL

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.imda WHERE imda_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM imda"
                              + " WHERE imda_Satznr = @ImdaSatznr"
                              + "   AND imda_ImportNr = @ImdaImportNr"
                              + "   AND imda_Importtyp = @ImdaImporttyp"
                              + "   AND imda_mandant = @ImdaMandant";
            _SqlDelete = "DELETE FROM imda"
                         + " WHERE imda_Satznr = @ImdaSatznr"
                         + "   AND imda_ImportNr = @ImdaImportNr"
                         + "   AND imda_Importtyp = @ImdaImporttyp"
                         + "   AND imda_mandant = @ImdaMandant";
            _SqlUpdate = " UPDATE imda"
                         + "    SET imda_Daten = @ImdaDaten,"
                         + "        imda_Status = @ImdaStatus,"
                         + "        imda_editor = @ImdaEditor,"
                         + "        imda_editdat = @ImdaEditdat,"
                         + "        imda_bkor_nummer = @ImdaBkorNummer"
                         + " WHERE imda_Satznr = @ImdaSatznr"
                         + "   AND imda_ImportNr = @ImdaImportNr"
                         + "   AND imda_Importtyp = @ImdaImporttyp"
                         + "   AND imda_mandant = @ImdaMandant";
            _SqlInsert = "INSERT imda (imda_Satznr, imda_ImportNr, imda_Importtyp, imda_mandant,"
                         + "   imda_Daten, imda_Status, imda_editor, imda_editdat,"
                         + "   imda_bkor_nummer)"
                         + " VALUES (@ImdaSatznr, @ImdaImportNr, @ImdaImporttyp, @ImdaMandant,"
                         + "   @ImdaDaten, @ImdaStatus, @ImdaEditor, @ImdaEditdat,"
                         + "   @ImdaBkorNummer)";

            _SqlDeleteFuerFilter = "DELETE FROM imda WHERE imda_mandant = @Mandant";
        }

        /// <summary>
        /// Only import type and mandant must be positive; record number and import number are not
        /// checked, so 0 passes.
        /// </summary>
        protected override void _PruefeSchluesselFelder( Imda element )
        {
            if ( element.imda_importtyp <= 0 || element.imda_mandant <= 0 )
            {
                throw new ArgumentException();
            }
        }

        public override Imda ErzeugeDatenObjektAus( IDataRecord datensatz )
        {
            var ab = new Imda();
            ab.imda_satznr = _ErmittleWert <int>( datensatz, "imda_Satznr" );
            ab.imda_importnr = _ErmittleWert <int>( datensatz, "imda_ImportNr" );
            ab.imda_importtyp = _ErmittleWert <byte>( datensatz, "imda_Importtyp" );
            ab.imda_mandant = _ErmittleWert <byte>( datensatz, "imda_mandant" );
            ab.imda_daten = _ErmittleWert <string>( datensatz, "imda_Daten" );
            ab.imda_status = _ErmittleWert <byte>( datensatz, "imda_Status" );
            ab.imda_editor = _ErmittleWert <short>( datensatz, "imda_editor" );
            ab.imda_editdat = _ErmittleWert <DateTime>( datensatz, "imda_editdat" );
            // The bkor number is the only column read as nullable.
            ab.imda_bkor_nummer = _ErmittleWert <int?>( datensatz, "imda_bkor_nummer" );
            ab.Status = ElementStatus.Unveraendert;
            return ab;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung( Imda element )
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter( "@ImdaSatznr", element.imda_satznr ),
                           Abfragen.ErzeugeParameter( "@ImdaImportNr", element.imda_importnr ),
                           Abfragen.ErzeugeParameter( "@ImdaImporttyp", element.imda_importtyp ),
                           Abfragen.ErzeugeParameter( "@ImdaMandant", element.imda_mandant ),
                           Abfragen.ErzeugeParameter( "@ImdaDaten", element.imda_daten ),
                           Abfragen.ErzeugeParameter( "@ImdaStatus", element.imda_status ),
                           Abfragen.ErzeugeParameter( "@ImdaEditor", element.imda_editor ),
                           Abfragen.ErzeugeParameter( "@ImdaEditdat", element.imda_editdat ),
                           Abfragen.ErzeugeParameter( "@ImdaBkorNummer", element.imda_bkor_nummer )
                       };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung( Imda element )
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter( "@ImdaSatznr", element.imda_satznr ),
                           Abfragen.ErzeugeParameter( "@ImdaImportNr", element.imda_importnr ),
                           Abfragen.ErzeugeParameter( "@ImdaImporttyp", element.imda_importtyp ),
                           Abfragen.ErzeugeParameter( "@ImdaMandant", element.imda_mandant )
                       };
        }

        /// <summary>
        /// The result of a new ImdaPruefung replaces the messages held before.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer( Imda element )
        {
            AktuelleFehlermeldungen = new ImdaPruefung().Pruefe( element );
        }

        #endregion
    }
}
