/*
 * Turns a list of transfer positions into a SQL WHERE fragment plus a parameter dictionary.
 * Positions are sorted by ArtikelLieferscheinnummer so equal numbers are adjacent; each number
 * opens one OR branch whose IN list gathers that note's PosRef values. Example with
 * (A,1),(A,2),(B,5): the result is ((lsbp_ls_artikel = @LsNr0 AND lsbp_pos_ref IN (@PosRef0,
 * @PosRef1)) OR (lsbp_ls_artikel = @LsNr1 AND lsbp_pos_ref IN (@PosRef2))), with A, B, 1, 2 and 5
 * stored under those names. An empty or null list leaves both outputs empty.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    public class TransferFilterErstellerLieferscheinUndGroesse : ITransferFilterErstellerLieferscheinUndGroesse
    {
        #region Felder

        private int _LfrNrLieferschein;
        private int _LfdNrPosRef;
        /// <summary>
        /// Delivery note number of the branch being built; a change starts a new branch.
        /// </summary>
        private string _AktLieferschein;

        #endregion Felder
        #region EigenschaftenImplementierung des Interfaces IDatenFilterErsteller
        public Dictionary<string, object> DatenParameter { get; set; }

        public string WhereKlausel { get; set; }

        #endregion EigenschaftenImplementierung des Interfaces IDatenFilterErsteller

        #region MethodenImplementierung des Interfaces ITransferFilterErstellerLieferscheinUndGroesse

        /// <summary>
        /// State is reset first, so outputs from an earlier call are discarded even when the new
        /// list is empty.
        /// </summary>
        public void Wandle(IList<TrfsPosition> positionen)
        {
            this._Initialisiere();

            if (positionen == null || !positionen.Any())
            {
                return;
            }

            foreach (TrfsPosition position in positionen.OrderBy(p => p.ArtikelLieferscheinnummer))
            {
                this._ErweitereWhereKlausel(position);
            }
            // Closes the IN list and the last branch and wraps the whole OR chain in parentheses.
            this._VervollstaendigeWhereKlausel();
        }
        #endregion

        #region Private Methoden

        private void _Initialisiere()
        {
            this.WhereKlausel = string.Empty;
            this.DatenParameter = new Dictionary<string, object>();
            this._LfrNrLieferschein = 0;
            this._LfdNrPosRef = 0;
            this._AktLieferschein = string.Empty;
        }

        private void _VervollstaendigeWhereKlausel()
        {
            // The text is incomplete before this step: the last branch still lacks its two closing
            // parentheses.
            this.WhereKlausel = "(" + this.WhereKlausel + ")" + ")" + ")";
        }

        private void _ErweitereWhereKlausel(TrfsPosition position)
        {
            //Bei neuem Lieferschein eine neue OR-Verknüpfung anlegen
            if (this._AktLieferschein != position.ArtikelLieferscheinnummer)
            {
                this._SetzeNeueLieferscheinnummer(position);
            }
            else
            {
                this._ErweitereWhereKlausel();
            }
            this._SetzePosRef(position);
        }

        private void _ErweitereWhereKlausel()
        {
            this.WhereKlausel += ", ";
        }

        private void _SetzePosRef(TrfsPosition position)
        {
            string posRefParameter
                = string.Format
                ("{0}{1}", "@PosRef", this._LfdNrPosRef++);
            this.WhereKlausel += posRefParameter;
            this.DatenParameter.Add(posRefParameter, position.PosRef);
        }

        private void _SetzeNeueLieferscheinnummer(TrfsPosition position)
        {
            // Before the first branch the clause is empty, so no OR is written; later it closes
            // the IN list and branch of the previous note.
            if (!this.WhereKlausel.IsEmptyOrWhiteSpace())
            {
                this.WhereKlausel += ")" + ")" +
                                     "\r\n" + "   OR ";
            }
            this._AktLieferschein = position.ArtikelLieferscheinnummer;

            string lieferscheinParameter
                = string.Format("{0}{1}", "@LsNr", this._LfrNrLieferschein++);

            this.WhereKlausel += string.Format("(" + "lsbp_ls_artikel = {0} AND " +
                                               "lsbp_pos_ref IN " + "(", lieferscheinParameter);
            this.DatenParameter.Add(lieferscheinParameter, this._AktLieferschein);
        }

        #endregion
    }
}
