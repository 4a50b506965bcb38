/*
 * Reads and writes marketplace price rows in dbo.mppr through a generic mapper base, which runs
 * the SQL strings defined here for loading, saving and deleting single rows.
 * AktualisiereMarktplatzPreise sends three batches as one text command. The first fills the
 * session temp table #MpapListe with the changed or dropped positions of one mpak. The second
 * soft-deletes the mppr rows those positions replace, and the third inserts the new prices, sets
 * the mpak status and drops the temp table. HoleGueltigePreiseFuerAlleMarktplaetze reads current
 * prices from a table function. Both public methods log exceptions instead of passing them on.
 */
namespace ElvoNex.Datenzugriff
{
    #region Using-Direktiven

    using global::GlobaleDefinitionen;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    #endregion Using-Direktiven

    /// <summary>
    /// The SQL strings set in the two _Definiere methods and the parameter builders below must use
    /// matching parameter names, since the base class combines them.
    /// </summary>
    public class MpprMapper : DatenMapper<Mppr>, IMpprMapper
    {
        private string _SqlInsertNeuePreiseUndUpdateMpakStatusUndDatum;
        private string _SqlNeueGueltigePreiseMpapListe;
        private string _SqlLoescheAltePreise;
        private string _SqlSelectGueltigenVkAktPreise;

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list returns only the mandant column, one row per mppr row of that
            // mandant.
            _SqlSelectKurzliste = "SELECT mppr_mandant FROM dbo.mppr WHERE mppr_mandant = @Mandant";

            // A position is taken if it was dropped, or if its new price is above zero and differs
            // from mpap_vk_mp. Dropped positions carry price 0. The start date is clamped to
            // today: if mpak_von was yesterday, today is used, while a start next week is kept.
            // Each batch that follows reads #MpapListe.
            _SqlNeueGueltigePreiseMpapListe = @"
DROP TABLE IF EXISTS #MpapListe;

SELECT
    mpap_mandant,
    mpap_key_mpak,
    mpap_key_agru,
    mpap_key_aaus,
    mpap_key_mapl,
    CASE WHEN mpap_weggefallen_am IS NOT NULL THEN 0 ELSE mpap_vk_neu END AS mpap_vk_neu,
    CASE WHEN mpak_von > @HeuteNullUhr THEN mpak_von ELSE @HeuteNullUhr END AS mpak_von,
    mpak_bis,
    @Editor AS editor,
    GETDATE() AS editdat,
    @Editor AS anlageEditor,
    GETDATE() AS anlagedatum,
    mpap_weggefallen_am
 INTO #MpapListe
 FROM dbo.mpap WITH(NOLOCK)
 JOIN dbo.mpak WITH(NOLOCK) ON mpak_mandant = mpap_mandant AND mpak_key_mpak = mpap_key_mpak
    WHERE mpap_mandant = @Mandant
      AND mpap_key_mpak = @KeyMpak
      AND (mpap_weggefallen_am IS NOT NULL OR (mpap_vk_neu > 0 AND mpap_vk_neu <> mpap_vk_mp))
";

            // Alle Preise löschen bei denen der Preis geändert wurde oder wenn er weggfallen ist (weggefallen am gesetzt)
            _SqlLoescheAltePreise = @"
UPDATE dbo.mppr 
       SET mppr_deldat = GETDATE(), 
           mppr_deleditor = @Editor
FROM dbo.mppr
    JOIN #MpapListe ml
      ON  mppr_mandant =  ml.mpap_mandant
      AND mppr_key_mpak = ml.mpap_key_mpak
      AND mppr_key_agru = ml.mpap_key_agru 
      AND mppr_key_aaus = ml.mpap_key_aaus
      AND mppr_key_mapl = ml.mpap_key_mapl

    WHERE mppr_mandant = @Mandant
      AND mppr_key_mpak = @KeyMpak
      AND (mppr_deldat IS NULL OR mppr_deleditor IS NULL)
      AND (mppr_vk_preis <> ml.mpap_vk_neu OR ml.mpap_weggefallen_am IS NOT NULL);
";

            // Preise einfuegen, dann MPAK Status und Uebernahmedaten setzen
            _SqlInsertNeuePreiseUndUpdateMpakStatusUndDatum = @"
INSERT dbo.mppr
   (mppr_mandant,
	mppr_key_mpak,
	mppr_key_agru,
	mppr_key_aaus,
	mppr_key_mapl,
	mppr_vk_preis,
	mppr_ab,
	mppr_bis,
	mppr_editor,
	mppr_editdat,
	mppr_anlageeditor,
	mppr_anlagedatum)
SELECT
    mpap_mandant,
    mpap_key_mpak,
    mpap_key_agru,
    mpap_key_aaus,
    mpap_key_mapl,
    mpap_vk_neu,
    mpak_von,
    mpak_bis,
    editor,
    editdat,
    anlageEditor,
    anlagedatum
FROM #MpapListe
WHERE mpap_weggefallen_am IS NULL
ORDER BY mpap_key_agru, mpap_key_aaus;

IF EXISTS (SELECT TOP 1 1 FROM dbo.mppr WITH(NOLOCK) WHERE mppr_mandant = @Mandant AND mppr_key_mpak = @KeyMpak)
BEGIN
UPDATE dbo.mpak
       SET mpak_status = @MpakStatus,
           mpak_uebernahmedatum = @MpakUebernahmedatum,
           mpak_uebernahme_von = CASE WHEN mpak_von > @HeuteNullUhr THEN mpak_von ELSE @HeuteNullUhr END,
           mpak_uebernahme_bis = @UbernahmeBisDatum
     WHERE mpak_mandant = @Mandant
       AND mpak_key_mpak = @KeyMpak
END
ELSE 
BEGIN
UPDATE dbo.mpak
       SET mpak_status = @PositionErstelltStatus,
           mpak_uebernahmedatum = null,
           mpak_uebernahme_von = null,
           mpak_uebernahme_bis = null 
     WHERE mpak_mandant = @Mandant
       AND mpak_key_mpak = @KeyMpak
END
DROP TABLE IF EXISTS #MpapListe;
";

            // The columns of the table function are renamed to mppr column names, so the rows come
            // back as Mppr objects without mppr_key_mppr, dates or editor fields.
            _SqlSelectGueltigenVkAktPreise = @"
SELECT Mandant AS mppr_mandant, 
       KeyAgru AS mppr_key_agru, 
       KeyAaus AS mppr_key_aaus, 
       KeyMapl AS mppr_key_mapl, 
       VkAkt AS mppr_vk_preis
  FROM dbo.FRD_ErmittleMarktplatzpreise (@Mandant, @KeyAgru, @KeyAaus)";
        }

        /// <summary>
        /// The order is fixed. The temp table must exist before the delete and insert batches join
        /// on it, and the last batch drops it. All three go into one command, so they share the
        /// same session and temp table.
        /// </summary>
        private string _ErstelleSqlStatementFuerMarktPreisAktualisierung()
        {
            return new StringBuilder()
                .AppendLine(_SqlNeueGueltigePreiseMpapListe)
                .AppendLine(_SqlLoescheAltePreise)
                .AppendLine(_SqlInsertNeuePreiseUndUpdateMpakStatusUndDatum)
                .ToString();
        }

        /// <summary>
        /// For one mpak, the old prices are soft-deleted with deldat and the editor set. A row is
        /// deleted only if it is not yet marked and its price differs from the new price or its
        /// position was dropped. Dropped positions get no new row. If any mppr row exists for the
        /// mpak afterwards, the mpak takes the caller's status and dates. Otherwise it gets status
        /// 5 and its takeover dates are cleared.
        /// </summary>
        public FehlerObjekt AktualisiereMarktplatzPreise(ServerParameter serverParameter, Mpak mpak)
        {
            try
            {
                List<IDataParameter> parameterListe = new List<IDataParameter>
                {
                     Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                     Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                     Abfragen.ErzeugeParameter("@KeyMpak", mpak.mpak_key_mpak),
                     Abfragen.ErzeugeParameter("@MpakStatus", mpak.mpak_status),
                     Abfragen.ErzeugeParameter("@PositionErstelltStatus", (byte)5),
                     Abfragen.ErzeugeParameter("@MpakUebernahmedatum", mpak.mpak_uebernahmedatum),
                     Abfragen.ErzeugeParameter("@UbernahmeBisDatum", mpak.mpak_bis), // Nur Information - muss nichts sein
                     Abfragen.ErzeugeParameter("@HeuteNullUhr", DateTime.Today)
                };
                var sqlStatement = _ErstelleSqlStatementFuerMarktPreisAktualisierung();
                Abfragen.FuehreStatementAus(serverParameter, sqlStatement, parameterListe.ToArray(), CommandType.Text);
            }
            catch (Exception e)
            {
                // The exception is logged and turned into a FehlerObjekt that carries the method
                // name and the message. Callers inspect the return value instead of catching.
                LogSchreiber.SchreibeException(e, serverParameter.UserId, "IPOS");
                return new FehlerObjekt($"{nameof(AktualisiereMarktplatzPreise)}: " + e.Message);
            }

            // An empty FehlerObjekt means success.
            return new FehlerObjekt();
        }

        /// <summary>
        /// Fetches the current sale prices of one agru/aaus pair for every marketplace of the
        /// mandant. On a null result or any exception, the method returns an empty list, so callers
        /// never receive null.
        /// </summary>
        public IList<Mppr> HoleGueltigePreiseFuerAlleMarktplaetze(ServerParameter serverParameter, int keyAgru, byte keyAaus)
        {
            try
            {
                // The error state is reset first, so messages left from an earlier call do not
                // stick to this read.
                AktuelleFehlermeldungen = new FehlerObjekt();
                IDataParameter[] parameters = _ErstelleStatementParameter(serverParameter.Mandant, keyAgru, keyAaus);

                var ergebnis = _FuehreSqlStatementAus(serverParameter, parameters, _SqlSelectGueltigenVkAktPreise);
                if (ergebnis != null)
                {
                    return ergebnis;
                }
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeException(e, serverParameter.UserId, "IPOS");
            }

            return new List<Mppr>();
        }

        /// <summary>
        /// The names must match the placeholders in the table function call of
        /// _SqlSelectGueltigenVkAktPreise.
        /// </summary>
        private IDataParameter[] _ErstelleStatementParameter(byte mandant, int keyAgru, byte keyAaus)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", mandant),
                Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@KeyAaus", keyAaus)
            };
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.mppr WHERE mppr_mandant = @Mandant AND mppr_deldat IS NULL";
            _SqlSelectEinen = @"SELECT * FROM dbo.mppr WHERE mppr_mandant = @MpprMandant   AND mppr_key_mppr = @MpprKeyMppr   AND mppr_key_mpak = @MpprKeyMpak";
            _SqlDelete = @"DELETE FROM dbo.mppr WHERE mppr_mandant = @MpprMandant   AND mppr_key_mppr = @MpprKeyMppr   AND mppr_key_mpak = @MpprKeyMpak";
            _SqlUpdate = @" UPDATE dbo.mppr    SET mppr_key_agru = @MpprKeyAgru,        mppr_key_aaus = @MpprKeyAaus,        mppr_key_mapl = @MpprKeyMapl,        mppr_ab = @MpprAb,        mppr_bis = @MpprBis,        mppr_key_mpak = @MpprKeyMpak,        mppr_vk_preis = @MpprVkPreis,        mppr_editor = @MpprEditor,        mppr_editdat = @MpprEditdat,        mppr_anlageeditor = @MpprAnlageeditor,        mppr_anlagedatum = @MpprAnlagedatum,        mppr_deldat = @MpprDeldat,        mppr_deleditor = @MpprDeleditor WHERE mppr_mandant = @MpprMandant   AND mppr_key_mppr = @MpprKeyMppr   AND mppr_key_mpak = @MpprKeyMpak";
            _SqlInsert = @"INSERT dbo.mppr (mppr_mandant, mppr_key_mppr, mppr_key_agru, mppr_key_aaus,   mppr_key_mapl, mppr_ab, mppr_bis, mppr_key_mpak,   mppr_vk_preis, mppr_editor, mppr_editdat, mppr_anlageeditor,   mppr_anlagedatum, mppr_deldat, mppr_deleditor) VALUES (@MpprMandant, @MpprKeyMppr, @MpprKeyAgru, @MpprKeyAaus,   @MpprKeyMapl, @MpprAb, @MpprBis, @MpprKeyMpak,   @MpprVkPreis, @MpprEditor, @MpprEditdat, @MpprAnlageeditor,   @MpprAnlagedatum, @MpprDeldat, @MpprDeleditor)";
            _SqlDeleteFuerFilter = @"DELETE FROM dbo.mppr WHERE mppr_mandant = @Mandant AND mppr_deldat IS NULL";
        }

        /// <summary>
        /// mppr_mandant is a byte, so this throws only when the mandant is 0. The other key fields
        /// are not checked.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Mppr element)
        {
            if (element.mppr_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        // Datenobjekt mit Werten inklusive des primary keys füllen
        public override Mppr ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Nullable type arguments let bis, the creation fields and the deletion fields stay
            // null when the column holds no value.
            Mppr element = new Mppr();
            element.mppr_mandant = _ErmittleWert<Byte>(datensatz, "mppr_mandant");
            element.mppr_key_mppr = _ErmittleWert<Int32>(datensatz, "mppr_key_mppr");
            element.mppr_key_agru = _ErmittleWert<Int32>(datensatz, "mppr_key_agru");
            element.mppr_key_aaus = _ErmittleWert<Byte>(datensatz, "mppr_key_aaus");
            element.mppr_key_mapl = _ErmittleWert<Int32>(datensatz, "mppr_key_mapl");
            element.mppr_ab = _ErmittleWert<DateTime>(datensatz, "mppr_ab");
            element.mppr_bis = _ErmittleWert<DateTime?>(datensatz, "mppr_bis");
            element.mppr_key_mpak = _ErmittleWert<Int32>(datensatz, "mppr_key_mpak");
            element.mppr_vk_preis = _ErmittleWert<Decimal>(datensatz, "mppr_vk_preis");
            element.mppr_editor = _ErmittleWert<Int16>(datensatz, "mppr_editor");
            element.mppr_editdat = _ErmittleWert<DateTime>(datensatz, "mppr_editdat");
            element.mppr_anlageeditor = _ErmittleWert<Int16?>(datensatz, "mppr_anlageeditor");
            element.mppr_anlagedatum = _ErmittleWert<DateTime?>(datensatz, "mppr_anlagedatum");
            element.mppr_deldat = _ErmittleWert<DateTime?>(datensatz, "mppr_deldat");
            element.mppr_deleditor = _ErmittleWert<Int16?>(datensatz, "mppr_deleditor");
            // The status is set after all fields are filled, so the object starts out as an
            // unchanged original.
            element.Status = ElementStatus.Original;
            return element;
        }

        /// <summary>
        /// All 15 columns are passed, including the key and deletion fields, because _SqlInsert and
        /// _SqlUpdate refer to each of these names.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Mppr element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@MpprMandant", element.mppr_mandant),
                Abfragen.ErzeugeParameter("@MpprKeyMppr", element.mppr_key_mppr),
                Abfragen.ErzeugeParameter("@MpprKeyAgru", element.mppr_key_agru),
                Abfragen.ErzeugeParameter("@MpprKeyAaus", element.mppr_key_aaus),
                Abfragen.ErzeugeParameter("@MpprKeyMapl", element.mppr_key_mapl),
                Abfragen.ErzeugeParameter("@MpprAb", element.mppr_ab),
                Abfragen.ErzeugeParameter("@MpprBis", element.mppr_bis),
                Abfragen.ErzeugeParameter("@MpprKeyMpak", element.mppr_key_mpak),
                Abfragen.ErzeugeParameter("@MpprVkPreis", element.mppr_vk_preis),
                Abfragen.ErzeugeParameter("@MpprEditor", element.mppr_editor),
                Abfragen.ErzeugeParameter("@MpprEditdat", element.mppr_editdat),
                Abfragen.ErzeugeParameter("@MpprAnlageeditor", element.mppr_anlageeditor),
                Abfragen.ErzeugeParameter("@MpprAnlagedatum", element.mppr_anlagedatum),
                Abfragen.ErzeugeParameter("@MpprDeldat", element.mppr_deldat),
                Abfragen.ErzeugeParameter("@MpprDeleditor", element.mppr_deleditor)
            };
        }

        /// <summary>
        /// Only the three key parts used in the WHERE clause of _SqlDelete are needed.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Mppr element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@MpprMandant", element.mppr_mandant),
                Abfragen.ErzeugeParameter("@MpprKeyMppr", element.mppr_key_mppr),
                Abfragen.ErzeugeParameter("@MpprKeyMpak", element.mppr_key_mpak)
            };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Mppr element)
        {
            // Validation results replace AktuelleFehlermeldungen entirely rather than adding to
            // earlier messages.
            AktuelleFehlermeldungen = new MpprPruefung().Pruefe(element);
        }
    } //  Ende class MpprMapper
} // Ende namespace Datenzugriff
