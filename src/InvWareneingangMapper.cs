/*
 * Turns the rows of a goods-receipt query into InvWareneingang positions, each holding a list of
 * per-size InvGroesse entries. Every row yields a position with one size, and rows that share a
 * Filter value are merged into the first position with that Filter by appending their sizes.
 * Totals are computed only after all rows have been read, and positions whose Offen is zero or
 * less are then dropped. The SQL builds Filter from mandant, article group, receipt header,
 * receipt article and branch, so rows that differ only in size position end up in one position.
 */
using System;
using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen.Extensions;
using System.Linq;

namespace ElvoNex.Datenzugriff
{
    public class InvWareneingangMapper : DatenMapper<InvWareneingang>, IInvWareneingangMapper
    {

        /// <summary>
        /// Reads and merges every row first, then calculates totals and filters in a single pass.
        /// That order matters: totals computed per row would only cover the first size of each
        /// position, and the Offen check would test incomplete sums.
        /// </summary>
        protected override void _LiesDatenInListeAus(System.Data.IDataReader reader, IList<InvWareneingang> ergebnisliste)
        {
            while (reader.Read())
            {
                _FuegePositionHinzu(reader, ergebnisliste);
            }
            // Runs only after the reader is exhausted, so each position's sums include every size
            // merged into it.
            _BerechneAlleSummenUndErtstelleSortimentsstring(ergebnisliste);
        }


        /// <summary>
        /// Either adds the row as a new position or folds its sizes into an existing one. The list
        /// therefore keeps the order in which each Filter value first appears, which follows the
        /// ORDER BY of the query.
        /// </summary>
        private void _FuegePositionHinzu(System.Data.IDataReader reader, IList<InvWareneingang> ergebnisliste)
        {
            var position = ErzeugeUndAktualisiereDatenObjektAus(reader);
            // A linear search over the list built so far, so the cost grows with the square of the
            // number of distinct positions.
            var vorhandenePosition = _ErmittleExistierendeArtikelposition(ergebnisliste, position);

            if (vorhandenePosition == null)
            {
                ergebnisliste.Add(position);
            }

            else
            {
                // Only the size list of the later row is kept; its header fields are discarded,
                // and the first row's header wins. Example: rows with PosRef 1 and 2 and the same
                // Filter give one position whose Groessen holds two entries, in row order.
                vorhandenePosition.Groessen.AddRange(position.Groessen);
            }
        }

        private InvWareneingang _ErmittleExistierendeArtikelposition(IEnumerable<InvWareneingang> ergebnisliste, InvWareneingang position)
        {
            // Compares the Filter strings exactly, including the padding spaces produced by the
            // fixed-width CHAR conversions in the SQL.
            return ergebnisliste.FirstOrDefault(x => x.Filter.Equals(position.Filter));
        }


        /// <summary>
        /// Despite the name, this only triggers BerechneSummen on each position and removes
        /// positions with nothing open. No assortment string is built here.
        /// </summary>
        private void _BerechneAlleSummenUndErtstelleSortimentsstring(IList<InvWareneingang> ergebnisliste)
        {

            // Removals are collected first because removing from the list while the foreach is
            // enumerating it would invalidate the enumeration.
            var listeZuLoeschen = new List<InvWareneingang>();
            foreach (var position in ergebnisliste)
            {
                position.BerechneSummen();
                // Tests Offen as set by BerechneSummen, so a position is removed only when its
                // combined open quantity is zero or negative, not when a single size is.
                if (position.Offen <= 0)
                {
                    listeZuLoeschen.Add(position);
                }
            }

            foreach (var deletePosition in listeZuLoeschen)
            {
                // Remove deletes the first element equal to the collected reference, which here is
                // the same object found in the first loop.
                ergebnisliste.Remove(deletePosition);
            }
        }




        /// <summary>
        /// Builds the single size entry contained in one row and wraps it in a list, so that
        /// merging can later append further sizes with AddRange.
        /// </summary>
        private IList<InvGroesse> _TrageGroessenEinAus(IDataRecord datensatz)
        {
            // GesamtDispo and LsMenge arrive as decimals, because ISNULL with 0.0 makes the column
            // decimal, and are cast to int, which truncates toward zero. For example, 2.7 becomes
            // 2. The Re and EkBruttoRe/RabatteWe/RabatteRe/EkNettoRe/ReKosten columns are constant
            // zeros in the query.
            var groesse = new InvGroesse
            {
                PosRef = _ErmittleWert<byte>(datensatz, "PosRef"),
                Groesse = _ErmittleWert<string>(datensatz, "Groesse"),
                Offen = _ErmittleWert<int>(datensatz, "Offen"),
                GesamtDispo = (int)_ErmittleWert<decimal>(datensatz, "GesamtDispo"),
                WeMenge = _ErmittleWert<int>(datensatz, "WeMenge"),
                LsMenge = (int)_ErmittleWert<decimal>(datensatz, "LsMenge"),
                ReMenge = _ErmittleWert<int>(datensatz, "ReMenge"),
                EkBruttoWe = _ErmittleWert<decimal>(datensatz, "EkBruttoWe"),
                EkBruttoRe = _ErmittleWert<decimal>(datensatz, "EkBruttoRe"),
                RabatteWe = _ErmittleWert<decimal>(datensatz, "RabatteWe"),
                RabatteRe = _ErmittleWert<decimal>(datensatz, "RabatteRe"),
                EkNettoWe = _ErmittleWert<decimal>(datensatz, "EkNettoWe"),
                EkNettoWeMitAnreizpraemie = _ErmittleWert<decimal>(datensatz, "EkNettoWeMitAnreizpraemie"),
                EkNettoRe = _ErmittleWert<decimal>(datensatz, "EkNettoRe"),
                Uvp = _ErmittleWert<decimal>(datensatz, "Uvp"),
                VkAkt = _ErmittleWert<decimal>(datensatz, "VkAkt"),
                WeKosten = _ErmittleWert<decimal>(datensatz, "WeKosten"),
                ReKosten = _ErmittleWert<decimal>(datensatz, "ReKosten"),
                KeyWpag = _ErmittleWert<int>(datensatz, "KeyWpag"),
                KeyAkez = _ErmittleWert<int>(datensatz, "KeyAkez")
            };

            // Called only after every field is filled, so the values it derives are based on the
            // complete row.
            groesse.ErmittelRabatteUndDelta();
            return new List<InvGroesse> { groesse };
        }

        /// <summary>
        /// Builds a position from the header columns of the row plus a one-element Groessen list.
        /// KeyFili is read from the unaliased column fili_key_fili, so the column name here must
        /// match the SELECT exactly.
        /// </summary>
        public override InvWareneingang ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var wareneingang = new InvWareneingang
            {
                KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru"),
                RechnungsNr = _ErmittleWert<string>(datensatz, "RechnungsNr"),
                ArtikelBild = _ErmittleWert<string>(datensatz, "ArtikelBild"),
                ArtikelNr = _ErmittleWert<string>(datensatz, "ArtikelNr"),
                Hersteller = _ErmittleWert<string>(datensatz, "Hersteller"),
                Herstellerartikelnummer = _ErmittleWert<string>(datensatz, "Herstellerartikelnummer"),
                EigeneAuftragsnummer = _ErmittleWert<string>(datensatz, "EigeneAuftragsnummer"),
                Lieferscheinnummer = _ErmittleWert<string>(datensatz, "Lieferscheinnummer"),
                Liefertermin = _ErmittleWert<DateTime>(datensatz, "Liefertermin"),
                Wareneingangsdatum = _ErmittleWert<DateTime>(datensatz, "Wareneingangsdatum"),
                Lieferant = _ErmittleWert<string>(datensatz, "Lieferant"),
                KeyLief = _ErmittleWert<int>(datensatz, "KeyLief"),
                LieferantArtNr = _ErmittleWert<string>(datensatz, "LieferantArtNr"),
                LieferantAuftragsNr = _ErmittleWert<string>(datensatz, "LieferantAuftragsNr"),
                Filiale = _ErmittleWert<string>(datensatz, "Filiale"),
                KeyFili = _ErmittleWert<int>(datensatz, "fili_key_fili"),
                Model = _ErmittleWert<string>(datensatz, "Model"),
                Farbe = _ErmittleWert<string>(datensatz, "Farbe"),
                Saison = _ErmittleWert<string>(datensatz, "Saison"),
                AgruKeySaison = _ErmittleWert<short>(datensatz, "AgruKeySaison"),
                AgruWarengrp = _ErmittleWert<string>(datensatz, "AgruWarengrp"),
                Weite = _ErmittleWert<string>(datensatz, "Weite"),
                Edi = _ErmittleWert<bool>(datensatz, "Edi"),
                KeyWkop = _ErmittleWert<int>(datensatz, "KeyWkop"),
                WkopBeig = _ErmittleWert<string>(datensatz, "WkopBeig"),
                KeyWpar = _ErmittleWert<short>(datensatz, "KeyWpar"),
                Filter = _ErmittleWert<string>(datensatz, "Filter"),
                Groessen = _TrageGroessenEinAus(datensatz)
            };

            return wareneingang;
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Offen is the invoice position quantity minus the wezi quantities already booked
            // against that ivop key. The WHERE clause instead keeps only receipt rows whose
            // wpag_menge exceeds the wezi quantities booked against that wpag key. VkAkt and Uvp
            // come from the arvk row for branch 0 with the latest valid-from date not after today,
            // choosing the smallest pos_ref on that date. Hersteller uses the manufacturer key of
            // the article group, and Lieferant uses the supplier of the receipt header. Rows are
            // sorted with the newest receipt date first.
            _SqlSelectAlle = @"
SELECT CONVERT(CHAR(2), wpag_mandant) + ' ' + CONVERT(CHAR(7), wpar_key_agru) + ' ' + CONVERT(CHAR(7), wpag_key_wkop) + ' ' + CONVERT(CHAR(7), wpag_key_wpar) + ' ' + CONVERT(CHAR(5), fili_fili) AS Filter,
       wpar_key_agru AS KeyAgru,
       NULL AS RechnungsNr, 
       aaus_bild_name AS ArtikelBild, 
       agru_anr AS ArtikelNr,  
       h.lief_kurz AS Hersteller,
       aaus_lianr AS Herstellerartikelnummer,
       bkop_auftragsnr AS EigeneAuftragsnummer,
       ISNULL(wkop_lieferschein_lief,'') AS Lieferscheinnummer,
       bpag_liefzeit AS Liefertermin,
       wkop_Eingangsdatum AS Wareneingangsdatum,
       wkop_beig AS WkopBeig,
       l.lief_kurz AS Lieferant,
       wkop_key_lief AS KeyLief,
       aaus_lianr AS LieferantArtNr, 
       bkop_Auftrag_Lief AS LieferantAuftragsNr,
       fili_key_fili, 
       fili_kurz AS Filiale,				
       fili_fili, 
       agru_libez AS Model,
       farb_bez AS Farbe, 
       sais_bez AS Saison, 
       agru_key_saison AS AgruKeySaison, 
       agru_warengrp AS AgruWarengrp, 
       weit_bez AS Weite, 
       agru_edi_artikel AS Edi,
       ivop_menge - ISNULL((SELECT SUM (w.wezi_menge) 
                              FROM dbo.wezi w 
                             WHERE w.wezi_mandant = wpag_mandant 
                               AND w.wezi_key_ivod = ivop_key_ivod
                               AND w.wezi_key_ivok = ivop_key_ivok 
                               AND w.wezi_key_ivop = ivop_key_ivop),0) AS Offen,       
       ISNULL(bpag_menge,0.0) AS GesamtDispo,
       ISNULL(wpag_menge,0.0) AS WeMenge,
       ISNULL(bpag_menge,0.0) AS LsMenge,
       ivop_menge AS ReMenge,
       ISNULL(wpag_ek_brutto_anlage,0.0) AS EkBruttoWe, 
       0.0 AS EkBruttoRe,
       0.0 AS RabatteWe,
       0.0 AS RabatteRe,
       ISNULL(wpag_ek_netto_anlage,0.0) AS EkNettoWe, 
       ISNULL(wpag_ek_netto_anlage,0.0) + ISNULL(wezi_anreizpraemie_betrag,0.0) AS EkNettoWeMitAnreizpraemie, 
       0.0 AS EkNettoRe, 
       wpag_pos_ref AS PosRef, 
       grps_druck AS Groesse, 
       e1.arvk_vk_akt AS VkAkt, 
       e1.arvk_vk_soll AS Uvp,
       ISNULL(wpag_kosten,0.0) AS WeKosten,
       0.0 as ReKosten,
       wpag_key_wkop AS KeyWkop,
       wpag_key_wpar AS KeyWpar,
       wpag_key_wpag AS KeyWpag,
       wpag_key_akez AS KeyAkez
  FROM dbo.wpag
  LEFT OUTER JOIN dbo.wpar ON wpar_mandant = wpag_mandant 
                          AND wpar_key_wkop = wpag_key_wkop 
                          AND wpar_key_wpar = wpag_key_wpar
  LEFT OUTER JOIN dbo.wkop ON wkop_mandant = wpag_mandant 
                          AND wkop_key_wkop = wpag_key_wkop 
  LEFT OUTER JOIN dbo.agru ON agru_mandant = wpag_mandant 
                          AND agru_key_agru = wpar_key_agru
  LEFT OUTER JOIN dbo.aaus ON aaus_mandant = wpag_mandant 
                          AND aaus_key_agru = wpar_key_agru 
                          AND aaus_key_aaus = wpar_key_aaus
  LEFT OUTER JOIN dbo.farb ON farb_mandant = wpag_mandant
                          AND farb_farbe = aaus_farbe
  LEFT OUTER JOIN dbo.sais ON sais_mandant = wpag_mandant
                          AND sais_key_saison = agru_key_saison
  LEFT OUTER JOIN dbo.weit ON weit_mandant = wpag_mandant
                          AND weit_weite = aaus_weite
  LEFT OUTER JOIN dbo.lief h ON h.lief_mandant = wpag_mandant
                          AND h.lief_key_lief = agru_key_herst
  LEFT OUTER JOIN dbo.grps ON grps_mandant = wpag_mandant
                          AND grps_pos_ref = wpag_pos_ref
                          AND grps_gg = agru_gg
  LEFT JOIN dbo.arvk e1 ON e1.arvk_mandant  = aaus_mandant 
                       AND e1.arvk_key_agru = aaus_key_agru
                       AND e1.arvk_key_aaus = aaus_key_aaus
                       AND e1.arvk_key_fili = 0
                       AND e1.arvk_ab = (SELECT MAX(e3.arvk_ab)
                                           FROM dbo.arvk e3
                                          WHERE e3.arvk_mandant  = e1.arvk_mandant
                                            AND e3.arvk_key_agru = e1.arvk_key_agru
                                            AND e3.arvk_key_aaus = e1.arvk_key_aaus
                                            AND e3.arvk_key_fili = 0
                                            AND e3.arvk_ab <= GETDATE())
                       AND e1.arvk_pos_ref = (SELECT MIN(e2.arvk_pos_ref) 
                                               FROM dbo.arvk e2
                                              WHERE e2.arvk_mandant  = e1.arvk_mandant
                                                AND e2.arvk_key_agru = e1.arvk_key_agru
                                                AND e2.arvk_key_aaus = e1.arvk_key_aaus
                                                AND e2.arvk_key_fili = 0
                                                AND e2.arvk_ab       = e1.arvk_ab)				  				  
      
      LEFT OUTER JOIN dbo.lief l ON l.lief_mandant = wpag_mandant
                              AND l.lief_key_lief = wkop_key_lief
      LEFT OUTER JOIN dbo.bkop ON bkop_mandant = wpag_mandant
                              AND bkop_bestnr = wpag_bestnr
      LEFT OUTER JOIN dbo.bpag ON bpag_mandant = wpag_mandant
                              AND bpag_bestnr = wpag_bestnr
                              AND bpag_lfd_nr = wpag_lfd_nr
                              AND bpag_key_agru = wpar_key_agru
                              AND bpag_key_aaus = wpar_key_aaus
                              AND bpag_key_fili = wpag_key_fili
                              AND bpag_pos_ref = wpag_pos_ref
      LEFT OUTER JOIN dbo.fili ON fili_mandant =  wpag_mandant
                              AND fili_key_fili = wpag_key_fili
      LEFT OUTER JOIN dbo.ivop ON ivop_mandant = wpag_mandant 
                              AND ivop_key_agru = wpar_key_agru 
                              AND ivop_key_aaus = wpar_key_aaus 
                              AND ivop_pos_ref = wpag_pos_ref
		LEFT JOIN dbo.wezi     ON wezi_mandant = wpag_mandant 
							  AND wezi_key_wkop = wpag_key_wkop 
							  AND wezi_key_wpar = wpag_key_wpar 
							  AND wezi_key_wpag = wpag_key_wpag
 WHERE wpag_mandant = @Mandant
  AND ISNULL(wpag_menge,0) - ISNULL((SELECT SUM (w.wezi_menge) 
									   FROM dbo.wezi w
									  WHERE w.wezi_mandant = wpag_mandant 
									    AND w.wezi_key_wkop = wpag_key_wkop 
									    AND w.wezi_key_wpar = wpag_key_wpar 
									    AND w.wezi_key_wpag = wpag_key_wpag),0) > 0
  <<PlatzhalterWhere>>
ORDER BY wkop_Eingangsdatum DESC, wkop_lieferschein_lief, fili_fili, wpag_pos_ref
";
        }
    }
}
