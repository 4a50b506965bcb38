using System;
using System.Collections.ObjectModel;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {
    /// <summary>
    /// Mapper für Datenzugriffe auf die Attribute von Objekten der Klasse <see cref="KundeEinerDispoZuordnenPosition"/>.
    /// </summary>
    public class KundeEinerDispoZuordnenMapper : DatenMapper <KundeEinerDispoZuordnenPosition>, IKundeEinerDispoZuordnenMapper {

        private string _SelectOffeneDisposOhneKundenzuordnung;

        public override KundeEinerDispoZuordnenPosition ErzeugeDatenObjektAus(IDataRecord datensatz) {
            return new KundeEinerDispoZuordnenPosition {
                Auftragsnummer = _ErmittleWert <string>(datensatz, "bkop_Auftragsnr"),
                Groesse        = _ErmittleWert <string>(datensatz, "grps_groesse"),
                Menge          = decimal.ToInt32(_ErmittleWert <decimal>(datensatz, "Menge")),
                KeyAgru        = _ErmittleWert <int>(datensatz, "bpag_key_agru"),
                KeyAaus        = _ErmittleWert <byte>(datensatz, "bpag_key_aaus"),
                PosRef         = _ErmittleWert <byte>(datensatz, "bpag_pos_ref"),
                KeyFili        = _ErmittleWert <int>(datensatz, "bpag_key_fili"),
                LfdNr          = _ErmittleWert <short>(datensatz, "bpag_lfd_nr"),
            };
        }

        protected override void _DefiniereGenerierteSqlStatements() {
            // The open quantity is ordered minus received minus already assigned. diku is summed
            // first in a subquery so that several assignments per line count once. For example,
            // ordered 10, received 3 and assigned 4 leave 3. Only lines with a positive rest are
            // returned. The GROUP BY uses only order line, order head and size columns, so each
            // order line appears once. The join to fili has no client condition.
            _SelectOffeneDisposOhneKundenzuordnung = @"SELECT bkop_Auftragsnr,
	grps_groesse,
	MAX(bpag_menge - ISNULL(bpag_eing_menge, 0) - ISNULL(diku_Menge, 0)) AS Menge,
    bpag_key_agru,
    bpag_key_aaus,
    bpag_pos_ref,
	bpag_key_fili,
    bpag_lfd_nr,
    bpag_menge,
	bpag_eing_menge,
	ISNULL(diku_Menge, 0) AS diku_Menge,
	bkop_key_lief,
	bpag_bestnr
FROM dbo.bpag
JOIN dbo.bkop ON bkop_mandant = bpag_mandant
			 AND bkop_bestnr = bpag_bestnr
JOIN dbo.bpar ON bpar_mandant = bpag_mandant
			 AND bpar_bestnr = bpag_bestnr
			 AND bpar_lfd_nr = bpag_lfd_nr
			 AND bpar_key_agru = bpag_key_agru
			 AND bpar_key_aaus = bpag_key_aaus
JOIN dbo.bafs ON bafs_mandant = bpag_mandant
			 AND bafs_bestnr = bpag_bestnr
			 AND bafs_lfd_nr = bpag_lfd_nr
			 AND bafs_key_agru = bpag_key_agru
			 AND bafs_key_aaus = bpag_key_aaus
			 AND bafs_pos_ref = bpag_pos_ref
JOIN dbo.agru on agru_mandant = bpag_mandant
			 AND agru_key_agru = bpag_key_agru
JOIN dbo.grps on grps_mandant = bpag_mandant
			 AND grps_gg = agru_gg
		     AND grps_pos_ref = bpag_pos_ref
LEFT JOIN (SELECT diku_mandant
      ,diku_bestnr
      ,diku_key_agru
      ,diku_key_aaus
      ,diku_pos_ref
      ,SUM(diku_Menge) as diku_Menge
      ,diku_lfdnr
      ,diku_key_fili
  FROM dbo.diku
  group by diku_mandant, diku_bestnr, diku_key_agru, diku_key_aaus, diku_pos_ref, diku_key_fili, diku_lfdnr) AS d
  on d.diku_mandant = bpag_mandant
			 AND d.diku_bestnr = bpag_bestnr
			 AND d.diku_key_agru = bpag_key_agru
			 AND d.diku_key_aaus = bpag_key_aaus
			 AND d.diku_pos_ref = bpag_pos_ref
			 AND d.diku_key_fili = bpag_key_fili
			 AND d.diku_lfdnr = bpag_lfd_nr
JOIN dbo.fili on fili_key_fili = bpag_key_fili
WHERE bpag_mandant = @Mandant
  AND bpag_key_agru = @KeyAgru
  AND bpag_key_aaus = @KeyAaus
  AND bpag_menge - ISNULL(bpag_eing_menge, 0) - ISNULL(diku_Menge, 0) >  0
GROUP BY grps_groesse, bpag_key_agru, bpag_key_aaus, bpag_key_fili, bpag_bestnr, bpag_lfd_nr, bpag_pos_ref, bpag_menge, bpag_eing_menge, bpag_ek_brutto, diku_Menge,
		 bpag_ek, bpag_vk_soll_brutto, bkop_key_lief, bkop_Auftragsnr
ORDER by bkop_Auftragsnr, grps_groesse";
        }

        /// <summary>
        /// Holt die offenen Dispo-Positionen, für die es noch keine Zuordnung zu einem Kundenabschnitt gibt.
        /// </summary>
        /// <param name="serverParameter">Mandantenspezifische Server-Parameter.</param>
        /// <param name="keyAgru">Schlüssel der Artikelgrundnummer.</param>
        /// <param name="keyAaus">Schlüssel der Farb-/Aufmachungsvariante.</param>
        /// <returns>Liste der Dispo-Positionen.</returns>
        public ObservableCollection <KundeEinerDispoZuordnenPosition> HoleOffeneDisposOhneKundenzuordnung(ServerParameter serverParameter, int keyAgru, byte keyAaus) {
            // serverParameter is not checked for null, so a null value fails when the client
            // number is read.
            var parameter = new IDataParameter[] {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@KeyAaus", keyAaus),
            };
            ObservableCollection <KundeEinerDispoZuordnenPosition> result = _FuehreSqlStatementAus(serverParameter, parameter, _SelectOffeneDisposOhneKundenzuordnung);
            return result;

        }

        #region Methoden der Elternklasse (abstract)

        /// <summary>
        /// This mapper only reads. Key checks and saving are not supported.
        /// </summary>
        protected override void _PruefeSchluesselFelder(KundeEinerDispoZuordnenPosition element) {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(KundeEinerDispoZuordnenPosition element) {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(KundeEinerDispoZuordnenPosition element) {
            throw new NotSupportedException();
        }

        #endregion
    }
}
