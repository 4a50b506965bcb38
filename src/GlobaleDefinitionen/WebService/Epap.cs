using System;

namespace GlobaleDefinitionen.WebService
{
    /// <summary>
    /// Access to the electronic price-label service of a branch, row of dbo.epap.
    /// </summary>
    public class Epap : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte epap_mandant { get; set; }
        public int epap_key_fili { get; set; }
        public byte epap_nummer { get; set; }
        public string epap_id { get; set; }
        public string epap_adresse { get; set; }
        public string epap_benutzer { get; set; }
        public string epap_passwort { get; set; }
        public short epap_editor { get; set; }
        public DateTime epap_editdat { get; set; }
    }
}
