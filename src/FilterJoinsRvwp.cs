/*
 * Maps table keys to LEFT JOIN fragments that attach lookup tables to the return-position table
 * rvwp, each scoped to the same mandant. The constructor fills the dictionary once through
 * _ErstelleJoins, and only the address join changes, depending on whether the database is
 * encrypted. Several fragments refer to columns of agru, aaus or rvwb instead of rvwp, so any
 * query built from these values must place those joins earlier in the statement.
 */
using System.Collections.Generic;

namespace ElvoNex.Datenzugriff
{
  /// <summary>
  /// Diese Klasse enthält JOINS, um nach dem Erstellen einer Retoure bzw. nach dem Freigeben einer Retoure
  /// die Detailansicht refreshen zu können (Die Versendeansicht greift dagegen auf RvwpAnzeigeVersandliste zu).
  /// 
  /// Zudem wird die Klasse dazu genutzt, um die Werteliste der Auswahlboxen zu bilden, 
  /// sofern nach der entsprechenden Spalte gefiltert werden soll.
  /// </summary>
  public class FilterJoinsRvwp : Dictionary<string, string>
  {
    private const string _GutsJoin = @"
LEFT JOIN dbo.guts 
    ON guts_mandant = rvwp_mandant
   AND guts_key_guts = rvwp_key_guts
";
    /// <summary>
    /// The season is linked through agru_key_saison, so this fragment only works after the agru
    /// join.
    /// </summary>
    private const string _SaisJoin = @"
LEFT JOIN dbo.sais 
    ON sais_mandant  = rvwp_mandant
   AND sais_key_saison = agru_key_saison
";
    /// <summary>
    /// Uses aaus_farbe, so the aaus join, which itself needs agru, has to come before this
    /// fragment.
    /// </summary>
    private const string _FarbJoin = @"
LEFT JOIN dbo.farb 
    ON farb_mandant  = rvwp_mandant
   AND farb_farbe = aaus_farbe
";
    private const string _KundJoin = @"
LEFT JOIN dbo.kund
    ON kund_mandant  = rvwp_mandant
   AND kund_key_kund = rvwp_key_kund
";
    private const string _KdapJoin = @"
LEFT JOIN dbo.kdap
    ON kdap_mandant = rvwp_mandant 
   AND kdap_key_kund = rvwp_key_kund 
   AND kdap_key_kdap = rvwp_key_kdap
";
    /// <summary>
    /// Aliased v so that fili can be joined a second time as b for the stock branch without a name
    /// clash.
    /// </summary>
    private const string _FiliJoin = @"
LEFT JOIN dbo.fili v
    ON v.fili_mandant  = rvwp_mandant
   AND v.fili_key_fili = rvwp_key_fili
";
    private const string _PersJoin = @"
LEFT JOIN dbo.pers
    ON pers_mandant  = rvwp_mandant
   AND pers_key_pers = rvwp_key_pers
";
    private const string _RevaJoin = @"
LEFT JOIN dbo.reva
    ON reva_mandant  = rvwp_mandant
   AND reva_reva = rvwp_reva
";
    private const string _GrpsJoin = @"
LEFT JOIN dbo.grps
    ON grps_mandant = rvwp_mandant 
   AND grps_gg = agru_gg 
   AND grps_pos_ref = rvwp_pos_ref
";
    /// <summary>
    /// tbst holds several categories; the kategorie condition plus a distinct alias per use (g, w,
    /// o) lets one table supply reason, request and location texts side by side.
    /// </summary>
    private const string _TbstJoinGruende = @"
LEFT JOIN dbo.tbst g
    ON g.tbst_mandant = rvwp_mandant   
   AND g.tbst_key_tbst = rvwp_key_Grund
   AND g.tbst_kategorie = 'retouregruende'
";
    private const string _TbstJoinWuensche = @"
LEFT JOIN dbo.tbst w
    ON w.tbst_mandant = rvwp_mandant   
   AND w.tbst_key_tbst = rvwp_key_Wunsch
   AND w.tbst_kategorie = 'retourewuensche'
";
    private const string _TbstJoinWo = @"
LEFT JOIN dbo.tbst o
    ON o.tbst_mandant = rvwp_mandant   
   AND o.tbst_key_tbst = rvwp_key_wo
   AND o.tbst_kategorie = 'retourewo'
";
    /// <summary>
    /// The fixed adre_typ = 2 limits the match to one address type, while the customer key and the
    /// position's address kind pick the row.
    /// </summary>
    private const string _AdreJoin = @"
LEFT JOIN dbo.adre
    ON adre_mandant  = rvwp_mandant
   AND adre_key_adre = rvwp_key_kund
   AND adre_ansart = rvwp_adre_ansart
   AND adre_typ = 2
";
    /// <summary>
    /// Used instead of _AdreJoin for an encrypted database; its ON clause keeps the adre_ column
    /// names, so the join conditions read the same either way.
    /// </summary>
    private const string _AdrekJoin = @"
LEFT JOIN dbo.adrek
    ON adre_mandant  = rvwp_mandant
   AND adre_key_adre = rvwp_key_kund
   AND adre_ansart = rvwp_adre_ansart
   AND adre_typ = 2
";
    private const string _AausBenu = @"
LEFT JOIN dbo.benu b1
    ON benu_userid  = rvwp_editor
";
    private const string _AgruJoin = @"
LEFT JOIN dbo.agru
    ON agru_mandant  = rvwp_mandant
   AND agru_key_agru = rvwp_key_agru
";
    /// <summary>
    /// Matches on the article group and the variant of the return position.
    /// </summary>
    private const string _AausJoin = @"
LEFT JOIN dbo.aaus
    ON aaus_mandant  = rvwp_mandant
   AND aaus_key_agru = agru_key_agru
   AND aaus_key_aaus = rvwp_key_aaus
";
    private const string _WeitJoin = @"
LEFT JOIN dbo.weit
    ON weit_mandant = rvwp_mandant
   AND weit_weite   = rvwp_weite
";
    private const string _LiefJoinLieferant = @"
LEFT JOIN dbo.lief l
    ON l.lief_mandant  = rvwp_mandant   
   AND l.lief_key_lief = rvwp_key_lief
";
    /// <summary>
    /// The manufacturer is reached through agru and not through rvwp, which is why it gets its own
    /// alias h next to the position's supplier l.
    /// </summary>
    private const string _LiefJoinHersteller = @"
LEFT JOIN dbo.lief h
    ON h.lief_mandant  = agru_mandant   
   AND h.lief_key_lief = agru_key_lief
";
    private const string _FiliJoinBestand = @"
LEFT JOIN dbo.fili b
    ON b.fili_mandant  = rvwp_mandant   
   AND b.fili_key_fili = rvwp_key_fili_bestand
";
    private const string _RvwbJoin = @"
LEFT JOIN dbo.rvwb 
    ON rvwb_mandant        = rvwp_mandant
   AND rvwb_retourennummer = rvwp_retourennummer
";
    /// <summary>
    /// Depends on rvwb_editor, so it only works together with the rvwb join.
    /// </summary>
    private const string _Veroeffentlicher = @"
LEFT JOIN dbo.benu b2
    ON b2.benu_userid  = rvwb_editor
";

    /// <summary>
    /// Mit dem Konstruktor wird die Liste aller JOIN’s aufgebaut
    /// </summary>
    public FilterJoinsRvwp(bool istDieDbVerschluesselt)
    {
      _ErstelleJoins(istDieDbVerschluesselt);
    }

    private void _ErstelleJoins(bool istDieDbVerschluesselt)
    {
      // Keys carry the alias whenever a table is joined twice; Dictionary.Add throws on a repeated
      // key, so every new entry needs a distinct key.
      Add("agru", _AgruJoin);
      Add("benu b1", _AausBenu);
      Add("aaus", _AausJoin);
      Add("weit", _WeitJoin);
      Add("lief l", _LiefJoinLieferant);
      Add("lief h", _LiefJoinHersteller); // Hersteller
      Add("kund", _KundJoin);
      Add("kdap", _KdapJoin);
      Add("fili v", _FiliJoin);
      Add("pers", _PersJoin);
      Add("reva", _RevaJoin);
      Add("grps", _GrpsJoin);
      Add("tbst g", _TbstJoinGruende); // Gründe
      Add("tbst w", _TbstJoinWuensche); // Wünsche
      Add("tbst o", _TbstJoinWo); // Wo
      // The encryption flag is read only here, once, when the object is constructed.
      Add("adre", istDieDbVerschluesselt ? _AdrekJoin : _AdreJoin);
      Add("farb", _FarbJoin);
      Add("sais", _SaisJoin);
      Add("fili b", _FiliJoinBestand); // Bestand
      Add("guts", _GutsJoin);
      Add("rvwb", _RvwbJoin);
      Add("benu b2", _Veroeffentlicher);
    }
  }
}
