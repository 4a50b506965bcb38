/*
 * Reads invoice positions together with the goods receipts booked against them from one SQL query,
 * and turns the flat, sorted rows into two lists held in Ergebnis: invoice positions and
 * goods-receipt positions, each with per-size entries. HoleRechnungsMitWareneingangspositionen
 * hands the query text to the base class filter read, and the overridden _LiesDatenInListeAus then
 * walks the reader. For each row it builds a position with one size, either opens a new invoice
 * position or appends the size to the current one, and files a copy under a matching goods
 * receipt. The open invoice position is kept in _AktuellePosition between rows, so the grouping
 * depends on the query's ORDER BY. Totals are computed only after the last row, once every size
 * list is complete.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using System.Collections.ObjectModel;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// The results of a read are published through the Ergebnis property and not through the
    /// ergebnisliste parameter of the base read. Because Ergebnis and _AktuellePosition are
    /// per-read state kept in instance fields, two overlapping reads on one instance would
    /// overwrite each other's results.
    /// </summary>
    public class InvZuordnungMapper : DatenMapper<InvRechnungsposition>, IInvZuordnungMapper
    {
        /// <summary>
        /// Query text assigned in _DefiniereZusaetzlicheSqlStatements. Offen is the invoice
        /// quantity minus all wezi quantities booked against the same invoice position; for
        /// example, ivop_menge 10 with receipts of 4 and 2 gives 4. ArtikelNr and Model fall back
        /// to the invoice's EAN and description when no article row joins. VkAkt and Uvp come from
        /// the arvk row with key_fili 0, the latest arvk_ab not after the current date, and the
        /// lowest pos_ref for that date.
        /// </summary>
        private string _SqlSelectRechnungspositionenMitWareneingang;
        /// <summary>
        /// Invoice position that receives the sizes of the following rows for as long as they keep
        /// the same KeyAgru and ArtikelNr. It is reset to a placeholder at the start of each read
        /// and replaced whenever a row opens a new article.
        /// </summary>
        private InvRechnungsposition _AktuellePosition;

        //*************************************************************************/
        // EIGENSCHAFT: Ergebnis
        //*************************************************************************/
        /// <summary>
        /// Holt sich die Listen.
        /// </summary>
        
        //*************************************************************************/
        public InvPositionenUndWareneingang Ergebnis
        {
            // Replaced by a new container on every run of _LiesDatenInListeAus, so callers read it
            // after HoleRechnungsMitWareneingangspositionen returns; it stays null until the first
            // read unless it is set from outside.
            get;
            set;
        }
       

        //*************************************************************************/
        // Eingangsrechnungen und Wareneingang zu einer Eingansgrechnung holen.
        //*************************************************************************/
        public void HoleRechnungsMitWareneingangspositionen(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            // Rows come back ordered by ivod, ivok, ivop and pos_ref (with NULL counted as 0), so
            // all sizes of one invoice position arrive one after another, which _IstDerArtikelNeu
            // relies on. All joins are LEFT joins from the invoice header, so a position without a
            // goods receipt still produces a row, with its receipt quantities and prices set to 0
            // by ISNULL. The <<PlatzhalterWhere>> marker sits between the Mandant condition and
            // the ORDER BY.
            base._HoleAlleFuerFilter(serverParameter, filterkriterien, this._SqlSelectRechnungspositionenMitWareneingang);
        }

        //*************************************************************************/
        // METHODE: ErzeugeDatenObjektAus
        //*************************************************************************/
        /// <summary>
        /// Erzeugt aus einen Datanreader ein Datenobjekt.
        /// </summary>
        /// <param name="datensatz">Datanreader</param>
        /// <returns>Datenobjekt.</returns>
        //*************************************************************************/
        public override InvRechnungsposition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {

            //-----------------------------------------------------------------
            // Daten holen, die Objektübergreifend sind.
            //-----------------------------------------------------------------
            var ergebnis = new InvRechnungsposition { IstRechnung = true};
            // KeyAgru and ArtikelNr together decide in _IstDerArtikelNeu whether this row
            // continues the current position.
            ergebnis.KeyAgru = this._ErmittleWert<int>(datensatz, "KeyAgru");
            ergebnis.RechnungsNr = this._ErmittleWert<string>(datensatz, "RechnungsNr");
            ergebnis.Rechnungsdatum = this._ErmittleWert<DateTime>(datensatz, "Rechnungsdatum");
            ergebnis.ArtikelBild = this._ErmittleWert<string>(datensatz, "ArtikelBild");
            ergebnis.ArtikelNr = this._ErmittleWert<string>(datensatz, "ArtikelNr");
            ergebnis.Hersteller = this._ErmittleWert<string>(datensatz, "Hersteller");
            ergebnis.Herstellerartikelnummer = this._ErmittleWert<string>(datensatz, "Herstellerartikelnummer");
            ergebnis.EigeneAuftragsnummer = this._ErmittleWert<string>(datensatz, "EigeneAuftragsnummer");
            ergebnis.Lieferscheinnummer = this._ErmittleWert<string>(datensatz, "Lieferscheinnummer");
            ergebnis.Liefertermin = this._ErmittleWert<DateTime>(datensatz, "Liefertermin");
            ergebnis.Wareneingangsdatum = this._ErmittleWert<DateTime>(datensatz, "Wareneingangsdatum");
            // Read from the unaliased column agru_key_lief, the article's supplier key. Lieferant,
            // by contrast, is the short name of the invoice supplier (alias l), and Hersteller is
            // the short name of the article's supplier (alias h).
            ergebnis.KeyLief = this._ErmittleWert<int>(datensatz, "agru_key_lief");
            ergebnis.Lieferant = this._ErmittleWert<string>(datensatz, "Lieferant");
            ergebnis.LieferantArtNr = this._ErmittleWert<string>(datensatz, "LieferantArtNr");
            ergebnis.LieferantAuftragsNr = this._ErmittleWert<string>(datensatz, "LieferantAuftragsNr");
            ergebnis.Filiale = this._ErmittleWert<string>(datensatz, "Filiale");
            ergebnis.Model = this._ErmittleWert<string>(datensatz, "Model");
            ergebnis.Farbe = this._ErmittleWert<string>(datensatz, "Farbe");
            ergebnis.Saison = this._ErmittleWert<string>(datensatz, "Saison");
            ergebnis.Weite = this._ErmittleWert<string>(datensatz, "Weite");
            ergebnis.Edi = this._ErmittleWert<bool>(datensatz, "Edi");
            ergebnis.KeyWkop = this._ErmittleWert<int>(datensatz, "KeyWkop");
            ergebnis.KeyWpar = this._ErmittleWert<Int16>(datensatz, "KeyWpar");
            // The status byte of this row is cast to Rechnungsstatus. For a position that collects
            // several rows, _SetzeStatus may later overwrite it.
            ergebnis.PositionsStatus =
                (Rechnungsstatus)this._ErmittleWert<Byte>(datensatz, "PositionsStatus");
            // Position-level prices come from the row that opens the position; the same columns
            // are also stored again on each size.
            ergebnis.EkBruttoWe = this._ErmittleWert<decimal>(datensatz, "EkBruttoWe");
            ergebnis.EkBruttoRe = this._ErmittleWert<decimal>(datensatz, "EkBruttoRe");
            ergebnis.EkNettoWe = this._ErmittleWert<decimal>(datensatz, "EkNettoWe");
            ergebnis.EkNettoWeMitAnreizpraemie = this._ErmittleWert<decimal>(datensatz, "EkNettoWeMitAnreizpraemie");
            ergebnis.EkNettoRe = this._ErmittleWert<decimal>(datensatz, "EkNettoRe");
            // A fresh list for every row gets exactly one size here. If the row opens a new
            // position, this same list later collects the sizes of the rows that follow.
            ergebnis.Groessen = new List<InvGroesse>();
            // The query wraps KeyIvod and KeyIvok in ISNULL(..., 0), so a header without positions
            // yields 0 instead of NULL.
            ergebnis.KeyIvod = this._ErmittleWert<int>(datensatz, "KeyIvod");
            ergebnis.KeyIvok = this._ErmittleWert<Int16>(datensatz, "KeyIvok");

            //-----------------------------------------------------------------
            // Daten holen, die Einheitenbezogen sind.
            //-----------------------------------------------------------------
            ergebnis.Groessen.Add(this._TrageGroesseEinAus(datensatz));
            // Each row yields a complete position with one size. Merging into an existing position
            // happens in _ErzeugePositionsListe, not here.
            return ergebnis;
        }

       

        //*************************************************************************/
        // Meothde: _TrageGroesseEinAus
        //*************************************************************************/
        /// <summary>
        /// Erzeugt die Größen.
        /// </summary>
        /// <param name="datensatz">Datenreder.</param>
        /// <returns>Datenobjekt.</returns>
        //*************************************************************************/
        private InvGroesse _TrageGroesseEinAus(IDataRecord datensatz)
        {

            // Size values are read from the same row as the position. IvopStatus reuses the
            // PositionsStatus column, so each size keeps its own row's status even after
            // _SetzeStatus changes the status of the position.
            var ergebnis = new InvGroesse
            { 
                PosRef = this._ErmittleWert<byte>(datensatz, "PosRef"),
                Groesse = this._ErmittleWert<string>(datensatz, "Groesse"),
                WeMenge = this._ErmittleWert<int>(datensatz, "WeMenge"),
                LsMenge = this._ErmittleWert<int>(datensatz, "LsMenge"),
                ReMenge = this._ErmittleWert<int>(datensatz, "ReMenge"),
                EkBruttoWe = this._ErmittleWert<decimal>(datensatz, "EkBruttoWe"),
                EkBruttoRe = this._ErmittleWert<decimal>(datensatz, "EkBruttoRe"),
                EkNettoWe = this._ErmittleWert<decimal>(datensatz, "EkNettoWe"),
                EkNettoWeMitAnreizpraemie = this._ErmittleWert<decimal>(datensatz, "EkNettoWeMitAnreizpraemie"),
                EkNettoRe = this._ErmittleWert<decimal>(datensatz, "EkNettoRe"),
                Uvp = this._ErmittleWert<decimal>(datensatz, "Uvp"),
                VkAkt = this._ErmittleWert<decimal>(datensatz, "VkAkt"),
                WeKosten = this._ErmittleWert<decimal>(datensatz, "WeKosten"),
                ReKosten = this._ErmittleWert<decimal>(datensatz, "ReKosten"),
                KeyWpag = this._ErmittleWert<int>(datensatz, "KeyWpag"),
                KeyWezi = this._ErmittleWert<Int32>(datensatz, "KeyWezi"),
                KeyIvop = this._ErmittleWert<Int16>(datensatz, "KeyIvop"),
                KeyAkez = this._ErmittleWert<int>(datensatz, "KeyAkez"),
                IvopStatus = (Rechnungsstatus)this._ErmittleWert<Byte>(datensatz, "PositionsStatus"),
                Offen = this._ErmittleWert<Int32>(datensatz, "Offen")
            };
           
            // ------  Rabatte und Delta berechnen    ---------------//
            ergebnis.ErmittelRabatteUndDelta();

            // ErmittelRabatteUndDelta runs before the size is returned, so its derived values are
            // already set when it is added to an invoice or receipt list.
            return ergebnis;
        }

        //*************************************************************************/
        // METHODE: ErzeugeWareneingangAus
        //*************************************************************************/
        /// <summary>
        ///Erzeugt einen Wareneingang auf basis einer Eingangsrechnung.
        /// </summary>
        /// <param name="position">Position Eingangsrechnung.</param>
        /// <returns>Wareneingang.</returns>
        //*************************************************************************/
        private InvWareneingang ErzeugeWareneingangAus(InvRechnungsposition position)
        {
            // A new list is filled with references to the row's size objects. Sizes later appended
            // to the receipt do not change the invoice position's list, and the reverse also
            // holds, but both lists point to the same InvGroesse objects.
            var gListe = new List<InvGroesse>();
            gListe.AddRange(position.Groessen);

            // ------  Neuen Wareneingang erzeugen   ---------------//
            var ergebnis = new InvWareneingang
            { 
                IstRechnung = false,
                
                KeyAgru = position.KeyAgru,
                RechnungsNr = position.RechnungsNr,
                ArtikelBild = position.ArtikelBild,
                ArtikelNr = position.ArtikelNr,
                Hersteller = position.Hersteller,
                Herstellerartikelnummer = position.Herstellerartikelnummer,
                EigeneAuftragsnummer = position.EigeneAuftragsnummer,
                Lieferscheinnummer = position.Lieferscheinnummer,
                Liefertermin = position.Liefertermin,
                Wareneingangsdatum = position.Wareneingangsdatum,
                Lieferant = position.Lieferant,
                KeyLief = position.KeyLief,
                LieferantArtNr = position.LieferantArtNr,
                LieferantAuftragsNr = position.LieferantAuftragsNr,
                Filiale = position.Filiale,
                Model = position.Model,
                Farbe = position.Farbe,
                Saison = position.Saison,
                Weite = position.Weite,
                Edi = position.Edi,
                KeyWkop = position.KeyWkop,
                KeyWpar = position.KeyWpar,
                Groessen = gListe,
                KeyIvod = position.KeyIvod,
                KeyIvok = position.KeyIvok,
                EkBruttoWe = position.EkBruttoWe,
                EkBruttoRe = position.EkBruttoRe,
                EkNettoWe = position.EkNettoWe,
                EkNettoRe = position.EkNettoRe,
                EkNettoWeMitAnreizpraemie = position.EkNettoWeMitAnreizpraemie,
                PositionsStatus = position.PositionsStatus
            };

            // IstRechnung is false here, unlike ErzeugeDatenObjektAus. PositionsStatus is the
            // value on the object passed in: for a row that continues an article this is the row's
            // own status, not the merged status of _AktuellePosition.
            return ergebnis;
        }

        //*************************************************************************/
        // Methode: _LiesDatenInListeAus
        //*************************************************************************/
        /// <summary>
        /// Liest die Datan ein.
        /// </summary>
        /// <param name="reader">Datenreader.</param>
        /// <param name="ergebnisliste">Ergebnisliste.</param>
        //*************************************************************************/
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<InvRechnungsposition> ergebnisliste)
        {
            // ------  Jede Zeile verarbeiten ---------------//
            this.Ergebnis = new InvPositionenUndWareneingang
            { 
                Rechnungspositionen = new ObservableCollection<InvRechnungsposition>(),
                Wareneingang = new ObservableCollection<InvWareneingang>()
            };  
         
            // Zu Anfang wird Liefer-Datum auf das maximale Datum gesetzt. Dafür sorgt auch die Sortierung. 
            this._AktuellePosition = new InvRechnungsposition { Liefertermin = DateTime.MaxValue };
       
            // Both steps get the row's own position object. For a row that continues an article,
            // only its size is merged into _AktuellePosition, while receipt grouping still sees
            // all of the row's values. An empty reader leaves both lists of Ergebnis empty.
            while (reader.Read())
            {
                // ------  Positionsliste aufbauen.---------------//
                var rechnungsPosition = this._ErzeugePositionsListe(reader);

                // ------  Wareneingang aus den IvopDaten erzeugen. ---------------//
                this._ErzeugeWareneingangsListe(rechnungsPosition);
            }

            // ------  Bei Schnittmengen mit Liefer- und Rechnungs-ds alle Summen aktualisieren. ---------------//
            this._BerechneAlleSummen(this.Ergebnis);
        }


        //*************************************************************************/
        // Methode: _ErzeugePositionsListe
        //*************************************************************************/
        /// <summary>
        /// Erzeugt eine Liste mit Positionen.
        /// </summary>
        /// <param name="reader">Datenreader.</param>
        /// <returns>Aktuelle Position.</returns>
        //*************************************************************************/
        private InvRechnungsposition _ErzeugePositionsListe(IDataReader reader)
        {
            // The base helper returns the position for the current row. The grouping below reads
            // its KeyAgru, ArtikelNr, status and first size.
            var rechnungsPosition = base.ErzeugeUndAktualisiereDatenObjektAus(reader);

            // Example: rows (KeyAgru 5, A1), (5, A1), (7, B2) give two positions; the second row
            // only adds its size to the first position. Because only _AktuellePosition is
            // compared, the same article appearing again after another article opens a second
            // position.
            if (this._IstDerArtikelNeu(rechnungsPosition))
            {
                this._ErweiterePositionsListe(rechnungsPosition);
            }
            else
            {
                // The row's own position object is not added to Ergebnis here; only its size is
                // kept in the invoice list.
                this._ErweitereGroessenListe(rechnungsPosition);
            }

            // Returned to the loop for receipt grouping, whether or not it was added to the
            // invoice list.
            return rechnungsPosition;
        }

        //*************************************************************************/
        // METHODE: _IstDerArtikelNeu
        //*************************************************************************/
        /// <summary>
        /// Prüft, ob der Datensatz zu einem anderen Artikel als die aktuelle Position gehört.
        /// </summary>
        /// <param name="rechnungsPosition">Datenzeile.</param>
        //*************************************************************************/
        private bool _IstDerArtikelNeu(InvRechnungsposition rechnungsPosition)
        {
            // A difference in either key counts as a new article. ArtikelNr is compared by string
            // value, so two null numbers count as equal. For the first row, the comparison is
            // against the placeholder created in _LiesDatenInListeAus.
            return rechnungsPosition.KeyAgru != this._AktuellePosition.KeyAgru
                   || rechnungsPosition.ArtikelNr != this._AktuellePosition.ArtikelNr;
        }

        //*************************************************************************/
        // METHODE: _ErweiterePositionsListe
        //*************************************************************************/
        /// <summary>
        /// Neue Position in der Übersichtsliste einstellen.
        /// Position in den Objekt Container einfügen.
        /// </summary>
        /// <param name="rechnungsPosition">Datenzeile.</param>
        //*************************************************************************/
        private void _ErweiterePositionsListe(InvRechnungsposition rechnungsPosition)
        {
            // From here on, following rows are compared against and merged into this position.
            this._MerkeDieAktuellePosition(rechnungsPosition);
            // The list holds this same object, so sizes and status changes made later through
            // _AktuellePosition show up in Ergebnis.Rechnungspositionen.
            this.Ergebnis.Rechnungspositionen.Add(rechnungsPosition);
        }

        //*************************************************************************/
        // METHODE: _MerkeDieAktuellePosition
        //*************************************************************************/
        /// <summary>
        /// Merk sich die aktuelle Position in einem Hilfsobjekt.
        /// </summary>
        /// <param name="rechnungsPosition">Datenzeile.</param>
        //*************************************************************************/
        private void _MerkeDieAktuellePosition(InvRechnungsposition rechnungsPosition)
        {
            this._AktuellePosition = rechnungsPosition;
        }

        //*************************************************************************/
        // METHODE: _ErweitereGroessenListe
        //*************************************************************************/
        /// <summary>
        /// Erweitert die Liste der Größen erweitern.
        /// </summary>
        /// <param name="rechnungsPosition">Datenzeile.</param>
        //*************************************************************************/
        private void _ErweitereGroessenListe(InvRechnungsposition rechnungsPosition)
        {
            // The status is checked before the size is added, comparing the current position's
            // status with the status of the incoming row.
            this._SetzeStatus(rechnungsPosition);
            // Takes the size built for this row, which is the first entry of its Groessen.
            var gr = rechnungsPosition.Groessen.FirstOrDefault();
            // The current position is already in Ergebnis.Rechnungspositionen, so that list entry
            // grows in place.
            this._AktuellePosition.Groessen.Add(gr);
        }

        //*************************************************************************/
        // METHODE: _SetzeStatus
        //*************************************************************************/
        /// <summary>
        /// Setzt den Status auf Unvollstaendig wenn er differenziert.
        /// </summary>
        /// <param name="rechnungsPosition">Datenzeile.</param>
        //*************************************************************************/
        private void _SetzeStatus(InvRechnungsposition rechnungsPosition)
        {
            // Example: rows with statuses X, X, Y set the position to
            // UnvollstaendigeWareneingaenge on the third row. Once set, the first condition stops
            // any later row from changing it back; if all rows share one status, the first row's
            // status stays.
            if (this._AktuellePosition.PositionsStatus != Rechnungsstatus.UnvollstaendigeWareneingaenge 
                && this._AktuellePosition.PositionsStatus != rechnungsPosition.PositionsStatus)
            {
                this._AktuellePosition.PositionsStatus = Rechnungsstatus.UnvollstaendigeWareneingaenge;
            }
        }

        //*************************************************************************/
        // METHODE: _ErzeugeWareneingangsListe
        //*************************************************************************/
        /// <summary>
        /// Erzeugt eine Liste mit Wareneingang
        /// </summary>
        /// <param name="rechnungsPosition">Datenzeile.</param>
        //*************************************************************************/
        private void _ErzeugeWareneingangsListe(InvRechnungsposition rechnungsPosition)
        {
            
            // ------  Pos Key ist bei nicht gelieferten immer 0 - auch wenn ivop_key_ivok != 0 und ivop_key_ivop != 0. ---------------//
            if (!rechnungsPosition.HatZugeodneteWareingaenge())
            {
                // Rows without assigned receipts add only to the invoice list;
                // HatZugeodneteWareingaenge decides what counts as assigned.
                return;
            }

            // ------  Einen Wareneingang aus der Rechnung erzeugen.   ---------------//
            var wareneingangsPosition = this.ErzeugeWareneingangAus(rechnungsPosition);

            // ------  WE-Position suchen.   ---------------//
            var wePosition = this._SucheDieWePositionInDerWareneingangsListe(wareneingangsPosition);

            // ------  Keine WE-Position vorhanden --> Eine neue erzeugen.   ---------------//
            if (wePosition == null)
            {
                // This is the first row for this receipt key, so the new object with its copied
                // one-size list becomes the receipt entry.
                this.Ergebnis.Wareneingang.Add(wareneingangsPosition);
                return;
            }

            // ------  Weitere Größe hinzufügen.   ---------------//
            wePosition.Groessen.AddRange(wareneingangsPosition.Groessen);
        }

        //*************************************************************************/
        // METHODE: _SucheDieWePositionInDerWareneingangsListe
        //*************************************************************************/
        /// <summary>
        /// Sucht die Position anhand des Schlüssels in die Menge.
        /// </summary>
        /// <param name="wePosition">Position.</param>
        /// <returns>Position.</returns>
        //*************************************************************************/
        private InvWareneingang _SucheDieWePositionInDerWareneingangsListe(InvPositionsBasis wePosition)
        {
            // Linear search through the receipts built so far, so receipt grouping, unlike invoice
            // grouping, does not need matching rows to be adjacent. A match requires equal
            // KeyAgru, KeyWkop, Lieferscheinnummer and Filiale; on a match the caller appends the
            // new sizes to the found receipt and drops the new object.
            return this.Ergebnis.Wareneingang.FirstOrDefault(x =>
            {
                var agru = x.KeyAgru;
                // KeyAgru is checked first, and the other keys are compared only for receipts of
                // the same article.
                if (agru.Equals(wePosition.KeyAgru))
                {
                    // string.Equals treats two null strings as equal, so rows with no delivery
                    // note number or no branch still group together.
                    return (x.KeyWkop.Equals(wePosition.KeyWkop)
                        && string.Equals(x.Lieferscheinnummer, wePosition.Lieferscheinnummer)
                        && string.Equals(x.Filiale, wePosition.Filiale));
                }

                // A receipt for a different article never matches.
                return false;
            });
        }

        //*************************************************************************/
        // METODEN: _BerechneAlleSummen
        //*************************************************************************/
        /// <summary>
        /// Berechnet die Summen der Tabelle Positionsweise.
        /// </summary>
        /// <param name="ergebnisliste">Ergebnisliste.</param>
        //*************************************************************************/
        private void _BerechneAlleSummen(InvPositionenUndWareneingang ergebnisliste)
        {
            // ------  Summen setzen für Rechnungspositionen ---------------//
            foreach (var position in ergebnisliste.Rechnungspositionen)
            {
                // Runs only after the whole reader is consumed, so each position's size list
                // already includes the sizes of every row merged into it.
                position.BerechneSummen();
            }

            // ------  Summen setzen für WE_Positionen   ---------------//
            foreach (var wePosition in ergebnisliste.Wareneingang)
            {
                // Receipts are totalled after all rows for the same reason, since sizes from later
                // rows may still be appended to an earlier receipt.
                wePosition.BerechneSummen();
            }
        }

        //*************************************************************************/
        // METHODE: _DefiniereZusaetzlicheSqlStatements
        //*************************************************************************/
        /// <summary>
        /// Hier werden die Sql-Statements definiert, die nicht in der 
        /// Basisklasse standardmäßig erzeugt werden können.
        /// </summary>
        //*************************************************************************/
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {

            //*************************************************************************/
            //  Rechnungsdaten 
            //*************************************************************************/
            this._SqlSelectRechnungspositionenMitWareneingang = @"
SELECT ivok_key_ivok, 
       ivok_key_ivod,
       ivok_rechnungsnr_lief AS RechnungsNr,
       ivok_rechnungsdatum AS Rechnungsdatum, 
       ivop_key_ivop, 
       bkop_Auftragsnr AS EigeneAuftragsnummer, 
       ivop_lieferschein_nr AS Lieferscheinnummer, 
       ivop_lieferscheindatum AS Liefertermin, 
       ivop_menge AS ReMenge,
       ivop_brutto AS EkBruttoRe,
       ivop_netto AS EkNettoRe, 
       ivop_kosten AS ReKosten,
       ivop_pos_ref AS PosRef,
       ivop_artikelnr AS LieferantArtNr,
       ivop_status AS PositionsStatus,
       wezi_key_wezi AS KeyWezi,
       ISNULL(wezi_menge,0) AS WeMenge, 
       ISNULL(wezi_ek_netto, 0.0) AS EkNettoWe, 
	   ISNULL(wezi_ek_netto, 0.0) + ISNULL(wezi_anreizpraemie_betrag,0.0) AS EkNettoWeMitAnreizpraemie, 
       ISNULL(wezi_ek_brutto, 0.0) AS EkBruttoWe, 
       ISNULL(wezi_kosten, 0.0) AS WeKosten,
       aaus_bild_name AS ArtikelBild, 
       aaus_lianr AS Herstellerartikelnummer,
       agru_key_agru AS KeyAgru, 
       agru_key_lief, 
       ISNULL(agru_anr, ivop_ean) AS ArtikelNr, 
       ISNULL(agru_libez, ivop_bezeichnung) AS Model,
       agru_edi_artikel AS Edi,
       wkop_key_wkop AS KeyWkop,
       ISNULL(bkop_Auftrag_Lief,ivop_lieferschein_nr) AS LieferantAuftragsNr,
       wkop_Eingangsdatum AS Wareneingangsdatum, 
       wpar_key_wpar AS KeyWpar,
       wpag_key_wpag AS KeyWpag, 
       wpag_key_akez AS KeyAkez, 
       ISNULL(wpag_menge,0) AS LsMenge, 
       wpag_key_fili,
       h.lief_kurz AS Hersteller,
       l.lief_kurz AS Lieferant,
       fili_kurz AS Filiale,
       farb_bez AS Farbe,
       sais_bez AS Saison,
       weit_bez AS Weite,
       grps_druck AS Groesse,
       e1.arvk_vk_akt AS VkAkt, 
       e1.arvk_vk_soll AS Uvp,
       ISNULL(ivop_key_ivod, 0) AS KeyIvod,
       ISNULL(ivop_key_ivok, 0) AS KeyIvok,
       ISNULL(ivop_key_ivop, 0) AS KeyIvop, 
       wpag_bestnr,
       ivop_menge - ISNULL((SELECT SUM (w.wezi_menge) 
          FROM dbo.wezi w 
         WHERE w.wezi_mandant = wpag_mandant 
           AND w.wezi_key_ivod = ivop_key_ivod
           AND w.wezi_key_ivok = ivop_key_ivok 
           AND w.wezi_key_ivop = ivop_key_ivop),0) AS Offen
  FROM dbo.ivok 
  LEFT JOIN dbo.ivop ON ivop_mandant = ivok_mandant
                    AND ivop_key_ivod = ivok_key_ivod
                    AND ivop_key_ivok = ivok_key_ivok
  LEFT JOIN dbo.agru ON agru_mandant = ivop_mandant
                    AND agru_key_agru = ivop_key_agru
  LEFT JOIN dbo.aaus ON aaus_mandant = ivop_mandant
                    AND aaus_key_agru = ivop_key_agru
                    AND aaus_key_aaus = ivop_key_aaus
  LEFT JOIN dbo.wezi ON wezi_mandant = ivok_mandant
                    AND wezi_key_ivod = ivok_key_ivod
                    AND wezi_key_ivok = ivok_key_ivok
                    AND wezi_key_ivop = ivop_key_ivop
  LEFT JOIN dbo.wkop ON wkop_mandant = wezi_mandant
                    AND wkop_key_wkop = wezi_key_wkop
  LEFT JOIN dbo.wpar ON wpar_mandant = wkop_mandant
                    AND wpar_key_wkop = wkop_key_wkop
                    AND wpar_key_wpar = wezi_key_wpar
  LEFT JOIN dbo.wpag ON wpag_mandant = wpar_mandant
                    AND wpag_key_wpar = wpar_key_wpar
                    AND wpag_key_wkop = wpar_key_wkop
                    AND wpag_key_wpag = wezi_key_wpag
  LEFT JOIN dbo.bkop ON bkop_mandant = ivok_mandant
					AND bkop_bestnr = wpag_bestnr
  LEFT JOIN dbo.lief l ON l.lief_mandant = ivok_mandant
                      AND l.lief_key_lief = ivok_key_lief
  LEFT JOIN dbo.lief h ON h.lief_mandant = ivok_mandant
                      AND h.lief_key_lief = agru_key_lief
  LEFT JOIN dbo.sais ON sais_mandant = ivok_mandant 
                    AND sais_key_saison = agru_key_saison
  LEFT JOIN dbo.weit ON weit_mandant = ivok_mandant 
                    AND weit_weite = aaus_weite
  LEFT JOIN dbo.farb ON farb_mandant = ivok_mandant 
                    AND farb_farbe = aaus_farbe
  LEFT JOIN dbo.fili ON fili_mandant = wkop_mandant 
                    AND fili_key_fili = wpag_key_fili
  LEFT JOIN dbo.grps ON grps_mandant = ivok_mandant
                    AND grps_gg = agru_gg
                    AND grps_pos_ref = ivop_pos_ref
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
 WHERE ivok_mandant = @Mandant
<<PlatzhalterWhere>>
ORDER BY ivop_key_ivod, ivop_key_ivok, ivop_key_ivop, ISNULL(ivop_pos_ref, 0)
";

        }

       

        //*************************************************************************/
        // BASIS METHODE: _DefiniereGenerierteSqlStatements
        //*************************************************************************/
        /// <summary>
        /// Hier werden die Sql-Statements definiert.
        /// </summary>
        //*************************************************************************/
        protected override void _DefiniereGenerierteSqlStatements()
        {

        }
    }
}
