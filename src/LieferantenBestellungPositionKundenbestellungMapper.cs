/*
 * Reads positions of dbo.kubp for one mandant, joined with dbo.kubk, dbo.kund, dbo.agru and
 * dbo.grps, and defines only a select-all statement. The overrides that feed storage and deletion
 * return empty parameter lists. The key check accepts every element, and validation always yields
 * an empty FehlerObjekt.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class LieferantenBestellungPositionKundenbestellungMapper :
        DatenMapper<LieferantenBestellungPositionKundenbestellung>,
        ILieferantenBestellungPositionKundenbestellungMapper
    {
        #region abgeleitete Methoden

        /// <summary>
        /// Accepts every element: no key field is checked.
        /// </summary>
        protected override void _PruefeSchluesselFelder( LieferantenBestellungPositionKundenbestellung element ) { }

        /// <summary>
        /// Maps six of the nine selected columns; kubk_key_kund, kubp_best_status and grps_druck
        /// are selected but not read here. kund_kund is nullable because a position without a
        /// matching customer gets NULL from the LEFT JOIN.
        /// </summary>
        public override LieferantenBestellungPositionKundenbestellung ErzeugeDatenObjektAus( IDataRecord datensatz )
        {
            return new LieferantenBestellungPositionKundenbestellung
                       {
                           kund_kund = _ErmittleWert <decimal?>( datensatz, "kund_kund" ),
                           kund_kurz = _ErmittleWert <string>( datensatz, "kund_kurz" ),
                           grps_groesse = _ErmittleWert <string>( datensatz, "grps_groesse" ),
                           kubp_mandant = _ErmittleWert <byte>( datensatz, "kubp_mandant" ),
                           kubp_key_agru = _ErmittleWert <int?>( datensatz, "kubp_key_agru" ),
                           kubp_key_aaus = _ErmittleWert <byte>( datensatz, "kubp_key_aaus" )
                       };
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The inner JOIN drops positions that have no matching kubk row, while customer,
            // article group and size are optional. The grps join compares against agru_gg, so a
            // position without an agru row also gets no size.
            _SqlSelectAlle = " SELECT kund_kund, kund_kurz, kubk_key_kund, kubp_best_status, grps_groesse, grps_druck, kubp_mandant, kubp_key_agru, kubp_key_aaus "
                             + " FROM dbo.kubp"
                             + " JOIN dbo.kubk"
                             + "      ON kubk_mandant  = kubp_mandant AND kubk_key_fili = kubp_key_fili "
                             + " AND kubk_kasse = kubp_kasse AND kubk_key_kast = kubp_key_kast AND kubk_bonnr = kubp_bonnr"
                             + " LEFT JOIN dbo.kund"
                             + " ON kund_mandant  = kubk_mandant AND kund_key_kund = kubk_key_kund"
                             + " LEFT JOIN dbo.agru"
                             + " ON agru_mandant  = kubp_mandant AND agru_key_agru = kubp_key_agru"
                             + " LEFT JOIN dbo.grps"
                             + " ON grps_mandant  = kubp_mandant AND grps_gg       = agru_gg        AND grps_pos_ref = kubp_pos_ref"
                             + " WHERE kubp_mandant = @Mandant";
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(
            LieferantenBestellungPositionKundenbestellung element )
        {
            return new IDataParameter[ 0 ];
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(
            LieferantenBestellungPositionKundenbestellung element )
        {
            return new IDataParameter[ 0 ];
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(
            LieferantenBestellungPositionKundenbestellung element )
        {
            // Always an empty FehlerObjekt, so no element is reported as invalid.
            AktuelleFehlermeldungen = new FehlerObjekt();
        }

        #endregion
    }
}
