using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The positions of incoming invoices and the goods receipts assigned to them.
    /// </summary>
    public class InvPositionenUndWareneingang
    {
        public ObservableCollection<InvRechnungsposition> Rechnungspositionen { get; set; }
        public ObservableCollection<InvWareneingang> Wareneingang { get; set; }
    }
}
