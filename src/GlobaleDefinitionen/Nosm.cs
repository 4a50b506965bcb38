using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// NOS article selection setting of a supplier (supplier 0: the default), row of dbo.nosm,
    /// with the supplier names the list select joins in.
    /// </summary>
    public class Nosm : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte nosm_mandant { get; set; }
        public int nosm_key_lief { get; set; }
        public bool nosm_aktiv { get; set; }
        public bool nosm_auswahl_ist_bestand { get; set; }
        public bool nosm_dispo_ist_bestand { get; set; }
        public short nosm_bestand_tage_bis_lieferung { get; set; }
        public short nosm_bestand_tage_lieferverzug { get; set; }
        public bool nosm_vpe_aufrunden { get; set; }
        public bool nosm_sortiment_aufrunden { get; set; }
        public bool nosm_pro_filiale_ein_auftrag { get; set; }
        public short nosm_editor { get; set; }
        public DateTime nosm_editdat { get; set; }
        public DateTime nosm_anlagedatum { get; set; }
        public string lief_kurz { get; set; }
        public string lief_ilnummer { get; set; }
    }
}
