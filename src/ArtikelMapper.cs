/*
 * Loads and saves complete articles whose data is split across a base table (agru) and a variant
 * table (aaus), exposing them to callers as one Artikel object. Reading runs one joined query per
 * client. For each result row, ErzeugeDatenObjektAus hands the same record to the base and variant
 * mappers, then loads prices and assortments through further injected mappers using the server
 * parameters this mapper holds. Saving first runs the injected article check and writes both parts
 * only if no errors are reported. A separate statement reports whether a variant belongs to a
 * price action on a given date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ElvoNex.Datenzugriff.Vorlagen;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend;
using ElvoNex.Implementationen.Buchungen;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

#pragma warning disable 1591

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    ///     Der ArtikelMapper ist für das Speichern und Laden 
    ///     vollständiger Artikel-Objektgraphen in die Datenbank verantwortlich.
    ///     
    ///     Hierbei wird die Aufteilung des Artikels in Grunddaten und 
    ///     Ausführung verborgen. Clients von diesem Mapper brauchen also
    ///     nicht wissen, dass der Artikel aus zwei Tabellen aufgelöst wurde,
    ///     sondern sie können dieses direkt mit allen notwendigen Eigenschaften
    ///     ansprechen.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class ArtikelMapper
        : DatenMapper<Artikel>,
            IArtikelMapper
    {
        /// <summary>
        /// The collaborating mappers and services are passed in by the constructor and only read
        /// afterwards. The parameterless constructor creates a default instance of each one.
        /// </summary>
        protected readonly IAgruMapper _AgruMapper;
        protected readonly IAausMapper _AausMapper;
        protected readonly IArtikelpreisOptionen _ArtikelpreisOptionen;
        protected readonly IPreisPositionMapper _PreisPositionMapper;
        protected readonly IArtikelSortimentMapper _ArtikelSortimentMapper;
        protected readonly IArtikelPruefung _ArtikelPruefung;

        /// <summary>
        /// Filled in _DefiniereGenerierteSqlStatements and run only by IstArtikelInPreisAktion.
        /// </summary>
        protected String _SqlArtikelInPreisAktion;

       
        
        /// <summary>
        ///     Diese Eigenschaft legt fest, ob der Benutzer den EK-Preis sehen darf.
        /// </summary>
        public Boolean BenutzerDarfEkPreisAnzeigen { get; set; }
        

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ArtikelMapper"/> Klasse.
        /// </summary>
        public ArtikelMapper()
            : this(
                new AgruMapper(),
                new AausMapper(),
                new PreisPositionMapper(),
                new ArtikelSortimentMapper(),
                new ArtikelpreisOptionen(),
                new ArtikelPruefung())
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ArtikelMapper"/> Klasse.
        /// </summary>
        /// <param name="agruMapper">Mapper für Agru.</param>
        /// <param name="aausMapper">Mapper für Aaus.</param>
        /// <param name="preisPositionMapper">Mapper für PreisPosition.</param>
        /// <param name="artikelSortimentMapper">Mapper für Artikelssortimente.</param>
        /// <param name="artikelpreisOptionen">Artikelpreisoptionen.</param>
        public ArtikelMapper(
            IAgruMapper agruMapper,
            IAausMapper aausMapper,
            IPreisPositionMapper preisPositionMapper,
            IArtikelSortimentMapper artikelSortimentMapper,
            IArtikelpreisOptionen artikelpreisOptionen,
            IArtikelPruefung artikelPruefung)
        {
            _AgruMapper = agruMapper;
            _AausMapper = aausMapper;
            _PreisPositionMapper = preisPositionMapper;
            _ArtikelSortimentMapper = artikelSortimentMapper;
            _ArtikelpreisOptionen = artikelpreisOptionen;
            _ArtikelPruefung = artikelPruefung;
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The inner joins to sais and aaus mean only base records with a matching season and
            // at least one variant are returned, one row per variant. The left joins only add
            // optional description columns, which are null when no lookup entry exists. Rows with
            // a set agru_deldat are excluded.
            _SqlSelectAlle = "SELECT agru.*, " +
                             "aaus.*, " +
                             "sais_saison, " +
                             "sais_bez, " +
                             "farb_bez, " +
                             "matr_bez, " +
                             "form_bez, " +
                             "absa_bez, " +
                             "sohl_bez, " +
                             "futt_bez " +

                             "FROM       dbo.agru " +

                             "JOIN       dbo.sais " +
                             "ON         sais_mandant = @Mandant " +
                             "AND        sais_key_saison = agru_key_saison " +

                             "JOIN       dbo.aaus " +
                             "ON         aaus_mandant = @Mandant " +
                             "AND        aaus_key_agru = agru_key_agru " +

                             "LEFT JOIN  dbo.farb " +
                             "ON         farb_mandant = @Mandant " +
                             "AND        farb_farbe = aaus_farbe " +

                             "LEFT JOIN  dbo.matr " +
                             "ON         matr_mandant = @Mandant " +
                             "AND        matr_matr = aaus_matr " +

                             "LEFT JOIN  dbo.form " +
                             "ON         form_mandant = @Mandant " +
                             "AND        form_form = aaus_form " +

                             "LEFT JOIN  dbo.absa " +
                             "ON         absa_mandant = @Mandant " +
                             "AND        absa_absa = aaus_absa " +

                             "LEFT JOIN  dbo.sohl " +
                             "ON         sohl_mandant = @Mandant " +
                             "AND        sohl_sohle = aaus_sohle " +

                             "LEFT JOIN  dbo.futt " +
                             "ON         futt_mandant = @Mandant " +
                             "AND        futt_futter = aaus_futter " +

                             "WHERE      agru_deldat IS NULL " +
                             "AND        agru_mandant = @Mandant";

            // Yields a single 1 when the variant's aaus_aktion points to an action with an end
            // date whose inclusive range akti_ab to akti_bis contains @PruefDatum. For example, an
            // action running from the 1st to the 10th matches a check date of the 10th but not the
            // 11th.
            _SqlArtikelInPreisAktion = "SELECT ja=1 " +
                                       "FROM dbo.akti a " +
                                       "INNER JOIN dbo.aaus b ON a.akti_aktion = b.aaus_aktion " +
                                       "WHERE b.aaus_mandant = @Mandant " +
                                       "AND b.aaus_key_agru = @KeyAgru " +
                                       "AND b.aaus_key_aaus = @KeyAaus " +
                                       "AND a.akti_mandant = @Mandant " +
                                       "AND a.akti_bis IS NOT NULL " +
                                       "AND (a.akti_ab <= @PruefDatum AND @PruefDatum <= a.akti_bis)";
        }
              
        /// <summary>
        /// Both parts are read from the same joined record, because the list query selects agru.*
        /// and aaus.* side by side.
        /// </summary>
        public override Artikel ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var agru = _ErzeugeDatenObjektAus(_AgruMapper, datensatz);
            var aaus = _ErzeugeDatenObjektAus(_AausMapper, datensatz);

            // The season number is only available from the joined sais column, so it is copied
            // into the base data after mapping.
            _TrageSaisonnummerInGrunddatenEin(agru, datensatz);

            // The minimum-order object only receives its three keys here. Prices and assortments
            // are loaded with separate queries for each row that is mapped.
            var artikel = new Artikel
            {
                Grunddaten = agru,
                Ausfuehrung = aaus,
                ArtikelMindestBestellMenge = new Ambm
                {
                    ambm_mandant = agru.agru_mandant,
                    ambm_key_agru = agru.agru_key_agru,
                    ambm_key_aaus = aaus.aaus_key_aaus
                },
                Artikelpreise = new Artikelpreise
                {
                    Preise = _HolePreiseFuer(agru.agru_key_agru, aaus.aaus_key_aaus)
                },
                ArtikelSortimente = _HoleSortimenteFuer(agru.agru_key_agru, aaus.aaus_key_aaus)
            };

            // Must run after the prices are attached, because the end date of the price list is
            // taken from them.
            _SetzePreisgueltigkeit(artikel.Artikelpreise);

            return artikel;

        }

        private void _TrageSaisonnummerInGrunddatenEin(Agru agru, IDataRecord datensatz)
        {
            // Reads the sais_saison column supplied by the join in _SqlSelectAlle. Records without
            // that column cannot be mapped by this method.
            agru.agru_sais_saison = _ErmittleWert<byte>(datensatz, "sais_saison");
        }

        private void _SetzePreisgueltigkeit(Artikelpreise artikelpreise)
        {
            // Leaves BisDatum untouched when there is no price collection or it is empty.
            if (!_SindDieArtikelpreiseGueltig(artikelpreise))
            {
                return;
            }

            // Only the first price in the order returned by the price mapper decides BisDatum. For
            // prices ending on the 31st and then on the 15th, BisDatum becomes the 31st.
            var preis = artikelpreise.Preise.FirstOrDefault();
            if (preis != null)
            {
                artikelpreise.BisDatum = preis.GueltigBis;
            }
        }

        /// <summary>
        /// Returns true only when the object and its price list exist and the list has at least one
        /// entry. A list with zero prices counts as not valid.
        /// </summary>
        private Boolean _SindDieArtikelpreiseGueltig(Artikelpreise artikelpreise)
        {
            return artikelpreise != null &&
                   artikelpreise.Preise != null &&
                   artikelpreise.Preise.Any();
        }

        /// <summary>
        /// Lets a sub-mapper build its part from a shared record. A mapper that does not also
        /// implement IDatenObjektErzeuger yields default(T) instead.
        /// </summary>
        protected virtual T _ErzeugeDatenObjektAus<T>(
            IDatenMapper<T> mapper,
            IDataRecord datensatz) where T : IAbbildung
        {
            var objektErzeuger = mapper as IDatenObjektErzeuger<T>;
            if (objektErzeuger == null)
            {
                return default(T);
            }

            // Hands over this mapper's query helper before mapping, so the sub-mapper reads the
            // record with the same Abfragen instance.
            objektErzeuger.SetAbfrage(Abfragen);
            return objektErzeuger.ErzeugeDatenObjektAus(datensatz);
        }


        /// <summary>
        ///     Holt den Artikelnummer des zuletzt bearbeiteten Artikels.
        /// </summary>
        /// <param name="serverParameter">Serverparameter, die zum Zugriff auf den Datenquell benötigt werden.</param>
        /// <returns>
        ///     Der Artikelnummer des zuletzt bearbeiteten Artikels. Wenn kein Artikel bearbeitet wurde, 
        ///     wird null zurückgegeben.
        /// </returns>
        public String HoleZuletztBearbeitetenArtikel(ServerParameter serverParameter)
        {
            // Delegates fully to the base-data mapper, which answers from the agru side.
            return _AgruMapper.HoleLetzteArtikelnummer(serverParameter);
        }


        /// <summary>
        /// Validation and saving form one path: the check result is stored in
        /// AktuelleFehlermeldungen, so callers can inspect it after a call that saved nothing.
        /// </summary>
        public override void Speichere(ServerParameter parameter, Artikel artikel)
        {
            _SetzeAktuelleFehlermeldungenFuer(artikel);
            if (AktuelleFehlermeldungen.HatFehler())
            {
                return;
            }

            // Base data is written before the variant, each through its own mapper with the same
            // server parameters.
            _AgruMapper.Speichere(parameter, artikel.Grunddaten);
            _AausMapper.Speichere(parameter, artikel.Ausfuehrung);
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Artikel artikel)
        {
            // Replaces any earlier messages with the result of the injected article check.
            AktuelleFehlermeldungen = _ArtikelPruefung.Pruefe(artikel);
        }
        
        /// <summary>
        /// Relies on _ServerParameter already being set on this mapper, as it is during loading.
        /// </summary>
        protected ObservableCollection<PreisPosition> _HolePreiseFuer(int keyAgru, byte keyAaus)
        {
            // The two equality conditions on arvk_key_agru and arvk_key_aaus select the prices of
            // exactly this variant.
            var agruKeyBedingung = _ErstelleFilterkriterium("arvk_key_agru", Operator.Gleich, keyAgru);
            var aausKeyBedingung = _ErstelleFilterkriterium("arvk_key_aaus", Operator.Gleich, keyAaus);

            // The reduction option is written onto the shared price mapper before every query, so
            // it always reflects the options for the current server parameters and not an earlier
            // call.
            _PreisPositionMapper.KoennenPreiseWeiterReduziertWerden = _ArtikelpreisOptionen.KoennenReduziertePreiseWeiterReduziertWerden(_ServerParameter);
            return _PreisPositionMapper.HoleAlleFuerFilter(_ServerParameter, new List<Filterkriterium> { agruKeyBedingung, aausKeyBedingung });
        }

        /// <summary>
        /// Loads all prices of the variant valid from abDatum, then picks the price for one branch
        /// and one size position from them.
        /// </summary>
        public PreisPosition HoleArtikelpreiseFuer(
            ServerParameter serverParameter,
            ArtikelSuche artikel,
            GroesseSuche groesse,
            int keyFili,
            DateTime abDatum)
        {
            // Sets the same option as _HolePreiseFuer, here for the caller's server parameters.
            _PreisPositionMapper.KoennenPreiseWeiterReduziertWerden = _ArtikelpreisOptionen.KoennenReduziertePreiseWeiterReduziertWerden(serverParameter);
            // The variant key is cast to byte to match the price mapper's signature.
            var artikelpreise = _PreisPositionMapper.HoleArtikelpreiseFuer(serverParameter, artikel.agru_key_agru, (byte)artikel.aaus_key_aaus, abDatum);
            return artikelpreise.ErmittleArtikelpreisFuer(keyFili, groesse.grps_pos_ref);
        }

        /// <summary>
        /// Assortments are loaded per variant with the mapper's current server parameters.
        /// </summary>
        protected ObservableCollection<ArtikelSortiment> _HoleSortimenteFuer(int keyAgru, byte keyAaus)
        {
            return _ArtikelSortimentMapper.HoleSortimente(_ServerParameter, keyAgru, keyAaus);
        }


        /// <summary>
        /// Builds one filter condition. When no type is given, the FilterZuordnung type is used, as
        /// for both price filters in this class.
        /// </summary>
        private Filterkriterium _ErstelleFilterkriterium(
            String feld, 
            String feldOperator, 
            object wert,
            Filtertyp typ=Filtertyp.FilterZuordnung)
        {
            return new Filterkriterium { Tabellenfeld = feld, Operator = feldOperator, Wert = wert, Filtertyp = typ };
        }

        /// <summary>
        /// Only the presence of a result counts: any non-null value means at least one matching
        /// action row was found.
        /// </summary>
        public bool IstArtikelInPreisAktion(ServerParameter serverParameter, int keyAgru, int keyAaus, DateTime pruefDatum)
        {
            var parameter = _ErzeugeParameterFuerPreisAktionen(serverParameter, keyAgru, keyAaus, pruefDatum);

            var ergebnis = Abfragen.ErmittleWertAusStatement(serverParameter, _SqlArtikelInPreisAktion, parameter);
            if (ergebnis == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The parameter names must match the placeholders in _SqlArtikelInPreisAktion. The client
        /// number comes from the server parameters and not from a separate argument.
        /// </summary>
        private IDataParameter[] _ErzeugeParameterFuerPreisAktionen(
            ServerParameter serverParameter,
            int keyAgru,
            int keyAaus, 
            DateTime pruefDatum)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@KeyAaus", keyAaus),
                Abfragen.ErzeugeParameter("@PruefDatum", pruefDatum)
            };
        }
    }
}

#pragma warning restore 1591
