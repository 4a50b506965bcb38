/*
 * Holds the filter values of the order selection. The key fields are non-nullable value types, so
 * an unset key reads as 0, while KeyFili, both delivery dates and Status are nullable and stay
 * null until set; the three flags default to false.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The selection of the order processing screen; empty values select nothing.
    /// </summary>
    public class AnbAuftragsauswahlFilterParameter
    {
        public int KeyLief { get; set; }
        public int KeyAgru { get; set; }
        public short KeySaison { get; set; }
        public short KeyDisposaison { get; set; }
        public int? KeyFili { get; set; }
        public string Modell { get; set; }
        public string Bestellnummer { get; set; }
        public string Belegnummer { get; set; }
        public DateTime? LieferterminVon { get; set; }
        public DateTime? LieferterminBis { get; set; }
        public byte? Status { get; set; }
        public bool NurStatusUngeprueft { get; set; }
        public bool NurOffeneDesAdvAnzeigen { get; set; }
        public bool AlleArtikelAnzeigen { get; set; }
    }
}
