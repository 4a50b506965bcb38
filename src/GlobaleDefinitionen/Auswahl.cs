/*
 * Describes one approval receipt: branch, salesperson, customer with address and contact fields,
 * till and receipt numbers, deposit and the list of positions. Many names correspond to
 * AuswahlAbbildung columns, such as Name1 to adre_name1 or KdapName to kdap_name. It holds no
 * logic.
 */
using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A receipt of approval articles with its customer, address and positions.
    /// </summary>
    public class Auswahl : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public int KeyFili { get; set; }
        /// <summary>
        /// FilialNr, VerkaeuferNr and Kundennr are decimal numbers, separate from the int keys
        /// KeyFili, KeyPers and KeyKund; do not mix them.
        /// </summary>
        public decimal FilialNr { get; set; }
        public string Filiale { get; set; }
        public string Land { get; set; }
        public int KeyPers { get; set; }
        public string Verkaeufer { get; set; }
        public decimal VerkaeuferNr { get; set; }
        public int KeyKund { get; set; }
        public decimal Kundennr { get; set; }
        public string Kunde { get; set; }
        /// <summary>
        /// KeyAnrede is a nullable decimal key, while Anrede holds the text.
        /// </summary>
        public decimal? KeyAnrede { get; set; }
        public string Anrede { get; set; }
        public string Ort { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public int Kassenstart { get; set; }
        public byte Kasse { get; set; }
        public int Bon { get; set; }
        public string Firma { get; set; }
        public string Firma2 { get; set; }
        public string Titel { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Pofa { get; set; }
        public string Plzpofa { get; set; }
        public string PofaOrt { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Plz { get; set; }
        public string KundenLand { get; set; }
        public string KundenLandBez { get; set; }
        public string KdapPosition { get; set; }
        public string KdapName { get; set; }
        /// <summary>
        /// KeyKdap is nullable like awal_key_kdap in AuswahlAbbildung, so it stays null when no
        /// contact key is set.
        /// </summary>
        public int? KeyKdap { get; set; }
        public string Infix { get; set; }
        public string Initials { get; set; }
        public string BelegNummer { get; set; }
        public decimal Anzahlung { get; set; }
        /// <summary>
        /// Positionen has no initialiser, so it stays null until assigned; code adding positions
        /// must create the collection first.
        /// </summary>
        public ObservableCollection<AuswahlPosition> Positionen { get; set; }
    }
}
