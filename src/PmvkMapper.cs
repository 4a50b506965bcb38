/*
 * Reads and writes rows of the pmvk table for a DatenMapper base class. It supplies the SQL texts,
 * which address one row by the four-part key of client, pmak, pmap and pmvk. It also supplies the
 * conversion from a data record into a Pmvk object and the parameter arrays whose names match
 * those texts. Key validation checks only the client, and content checks are delegated to
 * PmvkPruefung, whose messages land in AktuelleFehlermeldungen.
 */
namespace ElvoNex.Datenzugriff
{
    using System.Data;
    using global::GlobaleDefinitionen;
    using ElvoNex.Tools;
    using System;

    public class PmvkMapper : DatenMapper<Pmvk>, IPmvkMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list returns only the client column of every pmvk row of that client, one
            // row per record.
            _SqlSelectKurzliste = "SELECT pmvk_mandant FROM dbo.pmvk WHERE pmvk_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The list statements use @Mandant, while the single-row statements use @PmvkMandant,
            // so callers must bind the matching name.
            _SqlSelectAlle = @"SELECT * FROM dbo.pmvk WHERE pmvk_mandant = @Mandant";
            // The four key parameters here match those built by
            // _ErstelleParameterListeFuerLoeschung.
            _SqlSelectEinen = "SELECT * FROM pmvk WHERE pmvk_mandant = @PmvkMandant"
                + "   AND pmvk_key_pmak = @PmvkKeyPmak"
                + "   AND pmvk_key_pmap = @PmvkKeyPmap"
                + "   AND pmvk_key_pmvk = @PmvkKeyPmvk";
            _SqlDelete = "DELETE FROM pmvk WHERE pmvk_mandant = @PmvkMandant"
                + "   AND pmvk_key_pmak = @PmvkKeyPmak"
                + "   AND pmvk_key_pmap = @PmvkKeyPmap"
                + "   AND pmvk_key_pmvk = @PmvkKeyPmvk";
            // Every non-key column is overwritten, including the creation editor and date, so the
            // element must carry their current values or they are replaced.
            _SqlUpdate = " UPDATE pmvk"
                + "    SET pmvk_key_agru = @PmvkKeyAgru,"
                + "        pmvk_key_aaus = @PmvkKeyAaus,"
                + "        pmvk_pos_ref = @PmvkPosRef,"
                + "        pmvk_key_fili = @PmvkKeyFili,"
                + "        pmvk_ab = @PmvkAb,"
                + "        pmvk_bis = @PmvkBis,"
                + "        pmvk_vk_akt = @PmvkVkAkt,"
                + "        pmvk_kalkulation = @PmvkKalkulation,"
                + "        pmvk_anlageeditor = @PmvkAnlageeditor,"
                + "        pmvk_anlagedatum = @PmvkAnlagedatum,"
                + "        pmvk_editor = @PmvkEditor,"
                + "        pmvk_editdat = @PmvkEditdat,"
                + "        pmvk_taeglich = @PmvkTaeglich"
                + " WHERE pmvk_mandant = @PmvkMandant"
                + "   AND pmvk_key_pmak = @PmvkKeyPmak"
                + "   AND pmvk_key_pmap = @PmvkKeyPmap"
                + "   AND pmvk_key_pmvk = @PmvkKeyPmvk";
            // The key columns are inserted from the element, so pmvk_key_pmvk must already be set
            // before saving.
            _SqlInsert = "INSERT pmvk (pmvk_mandant, pmvk_key_pmak, pmvk_key_pmap, pmvk_key_pmvk, "
                + "  pmvk_key_agru, pmvk_key_aaus, pmvk_pos_ref, pmvk_key_fili, "
                + "  pmvk_ab, pmvk_bis, pmvk_vk_akt, pmvk_kalkulation, "
                + "  pmvk_anlageeditor, pmvk_anlagedatum, pmvk_editor, pmvk_editdat, "
                + "  pmvk_taeglich)"
                + " VALUES (@PmvkMandant, @PmvkKeyPmak, @PmvkKeyPmap, @PmvkKeyPmvk, "
                + "  @PmvkKeyAgru, @PmvkKeyAaus, @PmvkPosRef, @PmvkKeyFili, "
                + "  @PmvkAb, @PmvkBis, @PmvkVkAkt, @PmvkKalkulation, "
                + "  @PmvkAnlageeditor, @PmvkAnlagedatum, @PmvkEditor, @PmvkEditdat, "
                + "  @PmvkTaeglich)";
            // Removes all pmvk rows of the client given as @Mandant, with no further condition in
            // this text.
            _SqlDeleteFuerFilter = @"DELETE FROM pmvk WHERE pmvk_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Pmvk element)
        {
            // Only the client key is checked; a value of 0 is rejected here, while the other three
            // key parts pass unchecked.
            if (element.pmvk_mandant <= 0)  throw new System.ArgumentException();
        }

        /// <summary>
        /// pmvk_ab and pmvk_bis are read as nullable dates, and all other columns are read as
        /// non-nullable values.
        /// </summary>
        public override Pmvk ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var pmvk = new Pmvk();
            pmvk.pmvk_mandant = _ErmittleWert<byte>(datensatz, "pmvk_mandant");
            pmvk.pmvk_key_pmak = _ErmittleWert<int>(datensatz, "pmvk_key_pmak");
            pmvk.pmvk_key_pmap = _ErmittleWert<int>(datensatz, "pmvk_key_pmap");
            pmvk.pmvk_key_pmvk = _ErmittleWert<int>(datensatz, "pmvk_key_pmvk");
            pmvk.pmvk_key_agru = _ErmittleWert<int>(datensatz, "pmvk_key_agru");
            pmvk.pmvk_key_aaus = _ErmittleWert<byte>(datensatz, "pmvk_key_aaus");
            pmvk.pmvk_pos_ref = _ErmittleWert<byte>(datensatz, "pmvk_pos_ref");
            pmvk.pmvk_key_fili = _ErmittleWert<int>(datensatz, "pmvk_key_fili");
            pmvk.pmvk_ab = _ErmittleWert<DateTime?>(datensatz, "pmvk_ab");
            pmvk.pmvk_bis = _ErmittleWert<DateTime?>(datensatz, "pmvk_bis");
            pmvk.pmvk_vk_akt = _ErmittleWert<decimal>(datensatz, "pmvk_vk_akt");
            pmvk.pmvk_kalkulation = _ErmittleWert<decimal>(datensatz, "pmvk_kalkulation");
            pmvk.pmvk_anlageeditor = _ErmittleWert<short>(datensatz, "pmvk_anlageeditor");
            pmvk.pmvk_anlagedatum = _ErmittleWert<DateTime>(datensatz, "pmvk_anlagedatum");
            pmvk.pmvk_editor = _ErmittleWert<short>(datensatz, "pmvk_editor");
            pmvk.pmvk_editdat = _ErmittleWert<DateTime>(datensatz, "pmvk_editdat");
            pmvk.pmvk_taeglich = _ErmittleWert<bool>(datensatz, "pmvk_taeglich");
            pmvk.Status = ElementStatus.NichtBearbeitet;
            return pmvk;
        }

        /// <summary>
        /// The names match every placeholder in _SqlInsert and _SqlUpdate, so this one array can
        /// serve both statements.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Pmvk element)
        {
            var parameterListe = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@PmvkMandant", element.pmvk_mandant),
                Abfragen.ErzeugeParameter("@PmvkKeyPmak", element.pmvk_key_pmak),
                Abfragen.ErzeugeParameter("@PmvkKeyPmap", element.pmvk_key_pmap),
                Abfragen.ErzeugeParameter("@PmvkKeyPmvk", element.pmvk_key_pmvk),
                Abfragen.ErzeugeParameter("@PmvkKeyAgru", element.pmvk_key_agru),
                Abfragen.ErzeugeParameter("@PmvkKeyAaus", element.pmvk_key_aaus),
                Abfragen.ErzeugeParameter("@PmvkPosRef", element.pmvk_pos_ref),
                Abfragen.ErzeugeParameter("@PmvkKeyFili", element.pmvk_key_fili),
                Abfragen.ErzeugeParameter("@PmvkAb", element.pmvk_ab),
                Abfragen.ErzeugeParameter("@PmvkBis", element.pmvk_bis),
                Abfragen.ErzeugeParameter("@PmvkVkAkt", element.pmvk_vk_akt),
                Abfragen.ErzeugeParameter("@PmvkKalkulation", element.pmvk_kalkulation),
                Abfragen.ErzeugeParameter("@PmvkAnlageeditor", element.pmvk_anlageeditor),
                Abfragen.ErzeugeParameter("@PmvkAnlagedatum", element.pmvk_anlagedatum),
                Abfragen.ErzeugeParameter("@PmvkEditor", element.pmvk_editor),
                Abfragen.ErzeugeParameter("@PmvkEditdat", element.pmvk_editdat),
                Abfragen.ErzeugeParameter("@PmvkTaeglich", element.pmvk_taeglich)
            };
            return parameterListe;
        }

        /// <summary>
        /// Only the four key columns are needed to identify the row in _SqlDelete and
        /// _SqlSelectEinen.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Pmvk element)
        {
            var parameterListe = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@PmvkMandant", element.pmvk_mandant),
                Abfragen.ErzeugeParameter("@PmvkKeyPmak", element.pmvk_key_pmak),
                Abfragen.ErzeugeParameter("@PmvkKeyPmap", element.pmvk_key_pmap),
                Abfragen.ErzeugeParameter("@PmvkKeyPmvk", element.pmvk_key_pmvk)
            };
            return parameterListe;
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Pmvk element)
        {
            // Each call replaces the previous message list with the result of checking this
            // element.
            AktuelleFehlermeldungen = new PmvkPruefung().Pruefe(element);
        }
    }
}
