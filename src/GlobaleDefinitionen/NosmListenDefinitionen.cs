using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The columns of the NOS article selection by list reference. The ImmerHinzufuegen entries
    /// carry the stock row, its prices and the tables the final WHERE reads; a field marked "B:"
    /// only brings in its table.
    /// </summary>
    public class NosmListenDefinitionen : Dictionary<int, ListenDefinition>
    {
        public NosmListenDefinitionen()
        {
            Add(1, new ListenDefinition { Feldname = "abes_mandant,abes_key_agru,abes_key_aaus,abes_key_fili,abes_pos_ref,abes_min_best,abes_max_best,abes_m_bestand,abes_m_dispo,abes_m_eingang,abes_m_bestellt,Dispos", ImmerHinzufuegen = true });
            Add(2, new ListenDefinition { Feldname = "arek_netto,arek_brutto,arek_ek_lief,arek_kurs", Tabelle = "arek", ImmerHinzufuegen = true });
            Add(3, new ListenDefinition { Feldname = "arvk_vk_akt,arvk_vk_soll", Tabelle = "arvk", ImmerHinzufuegen = true });
            Add(4, new ListenDefinition { Feldname = "B:nosm_auswahl_ist_bestand", Tabelle = "nosm", ImmerHinzufuegen = true });
            Add(5, new ListenDefinition { Feldname = "B:fili_deldat", Tabelle = "fili", ImmerHinzufuegen = true });
            Add(10, new ListenDefinition { Feldname = "agru_anr", Tabelle = "agru" });
            Add(11, new ListenDefinition { Feldname = "lief.lief_kurz AS lief_kurz", Tabelle = "lief" });
            Add(12, new ListenDefinition { Feldname = "h.lief_kurz AS BevorzugterLieferant", Tabelle = "agru" });
            Add(13, new ListenDefinition { Feldname = "fili_kurz", Tabelle = "fili" });
            Add(14, new ListenDefinition { Feldname = "LetzterVerkauf" });
            Add(15, new ListenDefinition { Feldname = "NaechsterLiefertermin" });
            Add(16, new ListenDefinition { Feldname = "UmsatzAj" });
            Add(17, new ListenDefinition { Feldname = "UmsatzVj" });
            Add(18, new ListenDefinition { Feldname = "UmsatzVVj" });
        }
    }
}
