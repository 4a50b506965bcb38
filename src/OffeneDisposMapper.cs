/*
 * Queries open order positions with their article, size, branch and supplier data and returns them
 * as OffeneDispos objects; it never writes to the database. Both queries join the position table
 * bpag with order header, article, size, branch and supplier tables, and they keep only rows with
 * quantity still outstanding. HoleOffeneDispos filters by article group and version, and
 * HoleOffeneDisposVonLieferant filters by the supplier on the order header. Each one binds its
 * parameters and passes the matching query text to the inherited _FuehreSqlStatementAus, which
 * turns the rows into objects through ErzeugeDatenObjektAus. Key checking, saving and deleting all
 * throw NotSupportedException.
 */
namespace ElvoNex.Datenzugriff {
    using ElvoNex.Tools;
    using global::GlobaleDefinitionen;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Ermöglicht die Datenbankabfragen der offenen Dispositionen.
    /// </summary>
    /// <remarks>
    /// <para>Diese Klasse wird normalerweise nicht direkt instanziiert. Bitte <see cref="DatenMapperVerzeichnis"/> verwenden.</para>
    /// </remarks>
    /// <threadsafety static="false" instance="false" />
    public class OffeneDisposMapper : DatenMapper<OffeneDispos>, IOffeneDisposMapper {
        /// <summary>
        /// Die Schlüsselfelder werden von diesem Mapper nicht geprüft.
        /// </summary>
        /// <param name="element">Das zu untersuchende Datenobjekt.</param>
        protected override void _PruefeSchluesselFelder(OffeneDispos element) {
            // Any base-class path that checks keys, such as before a write, fails here, so this
            // mapper cannot be used for writing.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Liest die Felder eines Datensatzes in ein neu erzeugtes Datenobjekt ein.
        /// </summary>
        /// <remarks>
        /// <para>Dieses Datenobjekt enthält keine logische Verarbeitungsinformation.</para>
        /// </remarks>
        /// <param name="datensatz">Der Datensatz, aus dem die Felder in das Datenobjekt eingelesen werden sollen.</param>
        /// <returns>Das Datenobjekt mit den Feldern des Datensatzes</returns>
        public override OffeneDispos ErzeugeDatenObjektAus(IDataRecord datensatz) {
            // Reads each column by name, so the result set must contain every one of these 23
            // columns. The received quantity, the bpar_fs_anzahl count and fili_fili are nullable;
            // a position with nothing received yet keeps a null bpag_eing_menge. Unlike the table
            // mappers, this reader sets no Status.
            var offeneDispo = new OffeneDispos {
                grps_groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                bpag_key_agru = _ErmittleWert<int>(datensatz, "bpag_key_agru"),
                bpag_key_aaus = _ErmittleWert<byte>(datensatz, "bpag_key_aaus"),
                bpag_key_fili = _ErmittleWert<int>(datensatz, "bpag_key_fili"),
                bpag_bestnr = _ErmittleWert<int>(datensatz, "bpag_bestnr"),
                bpag_lfd_nr = _ErmittleWert<short>(datensatz, "bpag_lfd_nr"),
                bpag_pos_ref = _ErmittleWert<byte>(datensatz, "bpag_pos_ref"),
                bpag_menge = _ErmittleWert<decimal>(datensatz, "bpag_menge"),
                bpag_eing_menge = _ErmittleWert<decimal?>(datensatz, "bpag_eing_menge"),
                bpag_ek_brutto = _ErmittleWert<decimal>(datensatz, "bpag_ek_brutto"),
                bpag_ek = _ErmittleWert<decimal>(datensatz, "bpag_ek"),
                bpag_vk_soll_brutto = _ErmittleWert<decimal>(datensatz, "bpag_vk_soll_brutto"),
                bafs_fs_name = _ErmittleWert<string>(datensatz, "bafs_fs_name"),
                bafs_menge = _ErmittleWert<decimal>(datensatz, "bafs_menge"),
                bafs_fs_nr = _ErmittleWert<byte>(datensatz, "bafs_fs_nr"),
                bpar_fs_anzahl = _ErmittleWert<int?>(datensatz, "bpar_fs_anzahl"),
                bpar_fs_eannr = _ErmittleWert<string>(datensatz, "bpar_fs_eannr"),
                bpar_liefzeit = _ErmittleWert<DateTime>(datensatz, "bpar_liefzeit"),
                fili_fili = _ErmittleWert<decimal?>(datensatz, "fili_fili"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                bkop_key_lief = _ErmittleWert<int>(datensatz, "bkop_key_lief"),
                bkop_Auftragsnr = _ErmittleWert<string>(datensatz, "bkop_Auftragsnr")
            };
            return offeneDispo;
        }

        /// <summary>
        /// Query text for open positions of one article group and version; it stays null until
        /// _DefiniereGenerierteSqlStatements has run, so HoleOffeneDispos depends on that call
        /// happening first.
        /// </summary>
        private string _SelectOffeneDispos;
        /// <summary>
        /// Query text for open positions across all articles of one supplier; the same first-call
        /// requirement applies before HoleOffeneDisposVonLieferant.
        /// </summary>
        private string _SelectOffeneDisposVonLieferant;

        /// <summary>
        /// Definiert die generierten SQL-Statements für diesen Mapper.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() {
            // A position counts as open while ordered quantity exceeds received quantity, e.g.
            // ordered 12 and received 5 leaves 7 open and the row is returned; at 12 received it
            // is not. A null bpag_eing_menge counts as nothing received, so the row is returned.
            _SelectOffeneDispos = @"SELECT grps_groesse, 
                                           bpag_key_agru, 
                                           bpag_key_aaus, 
                                           bpag_key_fili, 
                                           bpag_bestnr, 
                                           bpag_lfd_nr, 
                                           bpag_pos_ref,
                                           bpag_menge, 
                                           bpag_ek_brutto, 
                                           bpag_ek, 
                                           bpag_vk_soll_brutto, 
                                           bpag_eing_menge, 
                                           bpar_fs_anzahl, 
                                           bpar_liefzeit,  
                                           bpar_fs_eannr,
                                           bafs_fs_name, 
                                           bafs_menge, 
                                           bafs_fs_nr,
                                           fili_fili, 
                                           fili_kurz, 
                                           lief_kurz,
                                           bkop_key_lief,
                                           bkop_Auftragsnr 
                                  FROM dbo.bpag                                                                                                      
                                  JOIN dbo.bkop                                                                                                      
                                    ON bkop_mandant = bpag_mandant                                                                               
                                   AND bkop_bestnr = bpag_bestnr                                                                                 
                                  JOIN dbo.bpar                                                                                                      
                                    ON bpar_mandant = bpag_mandant                                                                               
                                   AND bpar_bestnr = bpag_bestnr                                                                                 
                                   AND bpar_lfd_nr = bpag_lfd_nr                                                                                 
                                   AND bpar_key_agru = bpag_key_agru                                                                             
                                   AND bpar_key_aaus = bpag_key_aaus                                                                             
                                  JOIN dbo.bafs                                                                                                      
                                    ON bafs_mandant = bpag_mandant                                                                               
                                   AND bafs_bestnr = bpag_bestnr                                                                                 
                                   AND bafs_lfd_nr = bpag_lfd_nr                                                                                 
                                   AND bafs_key_agru = bpag_key_agru                                                                             
                                   AND bafs_key_aaus = bpag_key_aaus                                                                             
                                   AND bafs_pos_ref = bpag_pos_ref                                                                               
                                  JOIN dbo.agru on agru_mandant = bpag_mandant AND agru_key_agru = bpag_key_agru                                     
                                  JOIN dbo.grps on grps_mandant = bpag_mandant AND grps_gg = agru_gg AND grps_pos_ref = bpag_pos_ref                 
                                  JOIN dbo.fili on fili_key_fili = bpag_key_fili                                                                     
                                  JOIN dbo.lief ON lief_mandant = bkop_mandant AND lief_key_lief = bkop_key_lief
                                  WHERE bpag_mandant = @Mandant                                                                                  
                                  AND bpag_key_agru = @KeyAgru                                                                                   
                                  AND bpag_key_aaus = @KeyAaus                                                                                   
                                  AND bpag_menge - ISNULL(bpag_eing_menge, 0) >  0";

          // Uses the same joins and the same open-quantity rule as the article query, but it has
          // no article filter. The supplier filter applies to the order header's supplier key. For
          // example, a supplier with three orders that each have two open positions yields six
          // rows, before any extra rows produced by the size and branch joins.
          _SelectOffeneDisposVonLieferant = @"
                                SELECT grps_groesse,bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_bestnr, bpag_lfd_nr, 
		                            bpag_pos_ref,bpag_menge, bpag_ek_brutto, bpag_ek, bpag_vk_soll_brutto, bpag_eing_menge, 
		                            bpar_fs_anzahl, bpar_liefzeit,  bpar_fs_eannr,bafs_fs_name, bafs_menge, bafs_fs_nr, fili_kurz, lief_kurz,bkop_key_lief,bkop_Auftragsnr 
                                FROM dbo.bpag                                                                                                      
                                JOIN dbo.bkop	ON bkop_mandant = bpag_mandant	AND bkop_bestnr = bpag_bestnr                                                                                 
                                JOIN dbo.bpar   ON bpar_mandant = bpag_mandant  AND bpar_bestnr = bpag_bestnr                                                                                 
				                            AND bpar_lfd_nr = bpag_lfd_nr 	AND bpar_key_agru = bpag_key_agru  
				                            AND bpar_key_aaus = bpag_key_aaus 
                                JOIN dbo.bafs	ON bafs_mandant = bpag_mandant
				                            AND bafs_bestnr = bpag_bestnr		AND bafs_lfd_nr = bpag_lfd_nr                                                                                 
				                            AND bafs_key_agru = bpag_key_agru	AND bafs_key_aaus = bpag_key_aaus                                                                             
				                            AND bafs_pos_ref = bpag_pos_ref 
                                JOIN dbo.agru on agru_mandant = bpag_mandant AND agru_key_agru = bpag_key_agru                                     
                                JOIN dbo.grps on grps_mandant = bpag_mandant AND grps_gg = agru_gg AND grps_pos_ref = bpag_pos_ref                 
                                JOIN dbo.fili on fili_key_fili = bpag_key_fili                                                                     
                                JOIN dbo.lief ON lief_mandant = bkop_mandant AND lief_key_lief = bkop_key_lief
                                WHERE bpag_mandant = @Mandant                                                                                  								  
                                AND bpag_menge - ISNULL(bpag_eing_menge, 0) >  0
	                            AND bkop_key_lief = @KeyLief";
        }

        /// <summary>
        /// Das Löschen wird von diesem Mapper nicht unterstützt.
        /// </summary>
        /// <param name="element">Das Datenobjekt, das gelöscht werden soll.</param>
        /// <returns>Die Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(OffeneDispos element) {
            // This mapper is read-only, so building delete parameters always fails.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Das Speichern wird von diesem Mapper nicht unterstützt.
        /// </summary>
        /// <param name="element">Das Datenobjekt, das gespeichert werden soll.</param>
        /// <returns>Die Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(OffeneDispos element) {
            // As with deletion, any save attempt fails here instead of issuing an insert or
            // update.
            throw new NotSupportedException();
        }

        public ObservableCollection<OffeneDispos> HoleOffeneDispos(ServerParameter serverParameter, int keyAgru, byte keyAaus) {
            var parameter = new IDataParameter[] {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@KeyAaus", keyAaus)
            };
            // The result is a new collection each call. An empty collection means the article has
            // no position with outstanding quantity for the Mandant.
            return _FuehreSqlStatementAus(serverParameter, parameter, _SelectOffeneDispos);
        }

        /// <summary>
        /// Returns open positions for one supplier across all articles and branches of the Mandant
        /// from the server parameters.
        /// </summary>
        public ObservableCollection<OffeneDispos> HoleOffeneDisposVonLieferant(ServerParameter serverParameter, int keylief) {
            var parameter = new IDataParameter[] {
                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    Abfragen.ErzeugeParameter("@keylief", keylief)
                };
            // Runs the supplier query with the two parameters. Each returned row becomes one
            // OffeneDispos through ErzeugeDatenObjektAus.
            return _FuehreSqlStatementAus(serverParameter, parameter, _SelectOffeneDisposVonLieferant);
        }
    }
}
