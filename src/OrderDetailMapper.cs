/*
 * Reads order detail lines that arrive as one row per size and folds them into one OrderDetail per
 * position, each with a list of sizes. HoleAlleFuerFilter runs a fixed detail statement with the
 * caller's filter criteria. The reader override creates an object per row, merges rows that share
 * a position key into the first object's Groessen, and computes sums only after all rows are read.
 * A subquery fills Kundenbestellung with text from a matching customer receipt line.
 */
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions.ListExtensions;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ElvoNex.Datenzugriff
{   public class OrderDetailMapper : DatenMapper<OrderDetail>, IOrderDetailMapper
    {
        #region Felder

        /// <summary>
        /// Set by _DefiniereGenerierteSqlStatements and used for every filter query of this mapper.
        /// </summary>
        private string _SqlBestellDetails;

        #endregion

        public override System.Collections.ObjectModel.ObservableCollection<OrderDetail> HoleAlleFuerFilter(ServerParameter serverParameter,
                                                                                                             IList<Filterkriterium> filterkriterien)
        {   return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlBestellDetails);
        }

        /// <summary>
        /// Each row yields one OrderDetail with exactly one size entry; merging happens later in
        /// _FuegePositionHinzu. The read types are nullable where the column can be NULL: gesendet
        /// is NULL when no send exists, because MAX over no rows returns NULL.
        /// </summary>
        public override OrderDetail ErzeugeDatenObjektAus(IDataRecord datensatz)
        {   return new OrderDetail
                        {   bkop_auftragsnr    = _ErmittleWert<string>(datensatz, "bkop_auftragsnr"),
                            bkop_auftrag_lief  = _ErmittleWert<string>(datensatz, "bkop_auftrag_lief"),
                            bkop_bestellt      = _ErmittleWert<System.DateTime>(datensatz, "bkop_bestellt"),
                            bpag_lfd_nr        = _ErmittleWert<short>(datensatz, "bpag_lfd_nr"),
                            bpar_statuswe      = _ErmittleWert<byte>(datensatz, "bpar_statuswe"),
                            fili_fili          = _ErmittleWert<decimal>(datensatz, "fili_fili"),
                            fili_kurz          = _ErmittleWert<string>(datensatz, "fili_kurz"),
                            aaus_lianr         = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                            lief_kurz          = _ErmittleWert<string>(datensatz, "lief_kurz"),
                            agru_anr           = _ErmittleWert<string>(datensatz, "agru_anr"),
                            bpag_key_agru      = _ErmittleWert<int>(datensatz, "bpag_key_agru"),
                            bpag_key_aaus      = _ErmittleWert<byte>(datensatz, "bpag_key_aaus"),
                            bpar_liefzeit      = _ErmittleWert<System.DateTime>(datensatz, "bpar_liefzeit"),
                            bpar_valuta        = _ErmittleWert<int?>(datensatz, "bpar_valuta"),
                            Bemerkung          = _ErmittleWert<string>(datensatz, "Bemerkung"),
                            lief_edem_empf     = _ErmittleWert<decimal?>(datensatz, "lief_edem_empf"),
                            bkop_gedruckt      = _ErmittleWert<System.DateTime?>(datensatz, "bkop_gedruckt"),
                            gesendet           = _ErmittleWert<System.DateTime?>(datensatz, "gesendet"),
                            Kundenbestellung   = _ErmittleWert<string>(datensatz, "Kundenbestellung"),
                            Groessen           = _TrageGroessenEinAus(datensatz)
                        };
        }

        /// <summary>
        /// Returns a one-element list so that later rows of the same position can append their
        /// sizes to it.
        /// </summary>
        private IList<OrderDetailGroessen> _TrageGroessenEinAus(IDataRecord datensatz)
        {   return new List<OrderDetailGroessen>
                    {   new OrderDetailGroessen
                            {   grps_groesse    = _ErmittleWert<string>(datensatz, "grps_groesse"),
                                bpag_menge      = _ErmittleWert<decimal>(datensatz, "bpag_menge"),
                                bpag_eing_menge = _ErmittleWert<decimal?>(datensatz, "bpag_eing_menge"),
                                bpag_ek         = _ErmittleWert<decimal>(datensatz, "bpag_ek"),
                                bpag_ek_brutto  = _ErmittleWert<decimal>(datensatz, "bpag_ek_brutto"),
                                bpag_vk_soll_brutto = _ErmittleWert<decimal>(datensatz, "bpag_vk_soll_brutto")
                            }
                    };
        }

        /// <summary>
        /// Sums are computed only after the loop so that each merged position already holds all its
        /// sizes.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<OrderDetail> ergebnisliste)
        {   while (reader.Read())
                _FuegePositionHinzu(reader, ergebnisliste);

            _BerechneAlleSummen(ergebnisliste);
        }

        /// <summary>
        /// The first row with a given key is added to the list, and later rows only contribute
        /// their size. For example, rows for sizes 38, 40 and 42 of one position give one
        /// OrderDetail with three Groessen.
        /// </summary>
        private void _FuegePositionHinzu(IDataReader reader, IList<OrderDetail> ergebnisliste)
        {   var objekt = ErzeugeUndAktualisiereDatenObjektAus(reader);
            var position = _ErmittleExistierendePosition(ergebnisliste, objekt);

            if (position == null)
                ergebnisliste.Add(objekt);
            else
                position.Groessen.AddRange(objekt.Groessen);
        }

        /// <summary>
        /// A position is identified by Mandant, order number, line number, article group key,
        /// variant key and branch. The whole list is searched, so matching rows do not have to be
        /// adjacent.
        /// </summary>
        private OrderDetail _ErmittleExistierendePosition(IEnumerable<OrderDetail> ergebnisliste, OrderDetail position)
        {   return ergebnisliste.FirstOrDefault(x => x.Mandant.Equals(position.Mandant) &&
                                                                         x.bkop_auftragsnr.Equals(position.bkop_auftragsnr) &&
                                                                         x.bpag_lfd_nr.Equals(position.bpag_lfd_nr) &&
                                                                         x.bpag_key_agru.Equals(position.bpag_key_agru) &&
                                                                         x.bpag_key_aaus.Equals(position.bpag_key_aaus) &&
                                                                         x.fili_fili.Equals(position.fili_fili));
        }

        /// <summary>
        /// Each merged position computes its own totals from its collected sizes.
        /// </summary>
        private void _BerechneAlleSummen(IEnumerable<OrderDetail> ergebnisliste)
        {   foreach (var position in ergebnisliste)
                position.BerechneSummen();
        }

        /// <summary>
        /// gesendet is the latest send time of the order. bkop_memo is converted to CHAR(100), so
        /// the remark is cut or padded to 100 characters. Kundenbestellung joins the customer
        /// number, short name, the literal &lt;&lt;Groesse&gt;&gt; marker, the size, the article
        /// key and the position reference, or is empty when no matching receipt line exists. Only
        /// rows with a positive quantity for the server's Mandant are read.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {   _SqlBestellDetails =
@"
SELECT bkop_auftragsnr, bkop_Auftrag_Lief, bkop_bestellt, bpag_lfd_nr, bpar_statusWe, fili_fili, fili_kurz, aaus_lianr,
       lief_kurz, a1.agru_anr,  bpag_key_aaus,  bpag_menge, bpag_eing_menge, bpar_liefzeit, bpar_valuta,
       bpag_ek, bpag_ek_brutto, bpag_vk_soll_brutto, CONVERT(CHAR(100), bkop_memo) Bemerkung, lief_edem_empf, bkop_gedruckt, 
       (SELECT MAX(edex_gesendet) as gesendet
          FROM dbo.edex
         WHERE edex_mandant = bpag_mandant
           AND edex_bestnr  = bpag_bestnr
           AND edex_gesendet IS NOT NULL) AS gesendet,bpag_key_agru,grps_groesse,bpag_pos_ref,
		   ISNULL( (SELECT TOP 1 LTRIM(RTRIM(CONVERT(varchar(6),kund_kund))) + ' ' + LTRIM(RTRIM(kund_kurz)) + ' <<Groesse>> ' + LTRIM(RTRIM(g.grps_groesse)) 
		            + ' ' + CONVERT(varchar(5), a2.agru_key_agru)+ ' ' + CONVERT(varchar(5), grps_pos_ref)
  		     FROM dbo.kubp
 			  JOIN dbo.kubk
				ON kubk_mandant  = kubp_mandant
			   AND kubk_key_fili = kubp_key_fili
			   AND kubk_kasse    = kubp_kasse
			   AND kubk_key_kast = kubp_key_kast
			   AND kubk_bonnr    = kubp_bonnr
			  LEFT JOIN dbo.kund
				ON kund_mandant  = kubk_mandant
			   AND kund_key_kund = kubk_key_kund
			  LEFT JOIN dbo.agru a2
				ON a2.agru_mandant  = kubp_mandant
			   AND a2.agru_key_agru = kubp_key_agru
			  LEFT JOIN dbo.grps g
				ON g.grps_mandant = kubp_mandant
			   AND g.grps_gg      = a2.agru_gg
			   AND g.grps_pos_ref = kubp_pos_ref
			 WHERE kubp_mandant  = bpag_mandant
			   AND kubp_key_agru = a1.agru_key_agru
			   AND kubp_key_aaus = aaus_key_aaus), '') AS Kundenbestellung
  FROM dbo.bpag
  JOIN dbo.bkop
    ON bkop_mandant  = bpag_mandant
   AND bkop_bestnr   = bpag_bestnr
  JOIN dbo.bpar
    ON bpar_mandant  = bpag_mandant
   AND bpar_bestnr   = bpag_bestnr
   AND bpar_lfd_nr   = bpag_lfd_nr
   AND bpar_key_agru = bpag_key_agru
   AND bpar_key_aaus = bpag_key_aaus
  JOIN dbo.fili
    ON fili_mandant  = bpag_mandant
   AND fili_key_fili = bpag_key_fili
  JOIN dbo.agru a1 
    ON a1.agru_mandant  = bpar_mandant 
   AND a1.agru_key_agru = bpar_key_agru
  JOIN dbo.aaus
    ON aaus_mandant  = bpar_mandant 
   AND aaus_key_agru = bpar_key_agru
   AND aaus_key_aaus = bpar_key_aaus
  JOIN dbo.grps
    ON grps_mandant  = bpag_mandant
   AND grps_gg       = a1.agru_gg
   AND grps_pos_ref  = bpag_pos_ref
  JOIN dbo.lief
    ON lief_mandant  = bkop_mandant
   AND lief_key_lief = bkop_key_lief
 WHERE bpag_mandant  = @Mandant
   AND bpag_menge > 0
  <<PlatzhalterWhere>>
 ORDER BY bkop_auftragsnr, bpar_lfd_nr, bpag_key_agru, bpag_pos_ref
";
        }
    }
}
