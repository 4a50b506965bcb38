/*
 * Writes one row into dbo.bkor for a single article variant, marked with the constants 'U' and
 * 251, and copies the article data from dbo.agru joined with dbo.aaus. Initialisiere hands the
 * database access to the query executor. ErstelleUSatzFuer then checks its arguments, builds the
 * five parameters and runs the insert. Database failures come back as entries in a FehlerObjekt
 * and are not thrown.
 */
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class ArtikelUSatzErsteller : IArtikelUSatzErsteller
    {

        /// <summary>
        /// INSERT ... SELECT inserts nothing and raises no error when no agru/aaus row matches the
        /// three keys. Columns and select expressions pair up by position, so a new column needs an
        /// expression at the same place. Quantity and value columns are written as 0, and both date
        /// columns take GETDATE(). bkor_fedas gets agru_fkat + agru_ferl + agru_fhpt + agru_funt,
        /// combined according to their column types.
        /// </summary>
        private const string _SqlStatement = @"
INSERT dbo.bkor (bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_key_fili, bkor_pos_ref, bkor_bestandsart, bkor_buchart, bkor_menge, bkor_ek_wert, 
				 bkor_vk_wert, bkor_vk_reduzierung, bkor_redu_kz, bkor_budat, bkor_anr, bkor_key_lief, bkor_key_saison_agru, bkor_warengrp, bkor_gg,
                 bkor_risiko, bkor_branche, bkor_erlebnis, bkor_lagerplatz, bkor_farbe, bkor_matr, bkor_form, bkor_weite, bkor_absa,  bkor_sohle, 
				 bkor_futter, bkor_jzkz, bkor_memo, bkor_libez, bkor_katalognr, bkor_lianr, bkor_editor, bkor_editdat, bkor_vk_wert_netto, 
				 bkor_vk_reduzierung_netto, bkor_ek_brutto, bkor_key_gebe, bkor_fkat, bkor_ferl, bkor_fhpt, bkor_funt, bkor_vk_auswert_brutto, 
				 bkor_vk_auswert_netto, bkor_mwst_wert, bkor_trademark, bkor_fedas, bkor_anlageeditor)
  SELECT @Mandant, @KeyAgru, @KeyAaus,  0, 0, 'U', 251, 0, 0, 
		 0, 0, 0, GETDATE(), agru_anr, agru_key_lief, agru_key_saison, agru_warengrp, agru_gg,
		 agru_risiko, agru_branche, agru_erlebnis, aaus_lagerplatz, aaus_farbe, aaus_matr, aaus_form, aaus_weite, aaus_absa, aaus_sohle, 
		 aaus_futter, agru_jzkz, @BkorMemo, agru_libez, aaus_katalognr, aaus_lianr, @Editor, GETDATE(), 0, 
		 0, 0, agru_key_gebe, agru_fkat, agru_ferl, agru_fhpt, agru_funt, 0, 
		 0, 0, agru_trademark, (agru_fkat + agru_ferl + agru_fhpt + agru_funt), @Editor  
    FROM dbo.agru
	JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru
   WHERE agru_mandant  = @Mandant
     AND agru_key_agru = @KeyAgru   
	 AND aaus_key_aaus = @KeyAaus";

        readonly IAbfragenAusfuehrer _AbfragenAusfuehrer;

        /// <summary>
        /// The default constructor chains to a new AbfragenAusfuehrer, and the second constructor
        /// lets a caller pass a different executor.
        /// </summary>
        public ArtikelUSatzErsteller()
            : this(new AbfragenAusfuehrer())
        {
        }

        public ArtikelUSatzErsteller(IAbfragenAusfuehrer abfragenAusfuehrer)
        {
            _AbfragenAusfuehrer = abfragenAusfuehrer;
        }

        public void Initialisiere(IDbZugriff dbZugriff)
        {
            _AbfragenAusfuehrer.Initialisiere(dbZugriff);
        }

        /// <summary>
        /// A null serverParameter or memo throws ArgumentNullException before any database work.
        /// </summary>
        public FehlerObjekt ErstelleUSatzFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus, string memo)
        {
            _PruefeParemeter(serverParameter, memo);
            return _FuehreStatementAus(serverParameter, keyAgru, keyAaus, memo);
        }

        private void _PruefeParemeter(ServerParameter serverParameter, string memo)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }

            if (memo == null)
            {
                throw new ArgumentNullException("memo");
            }
        }

        private FehlerObjekt _FuehreStatementAus(ServerParameter serverParameter, int keyAgru, byte keyAaus, string memo)
        {
            FehlerObjekt fehler = new FehlerObjekt();

            // A memo that is empty or only whitespace writes no row and returns an empty
            // FehlerObjekt.
            if (string.IsNullOrWhiteSpace(memo))
            {
                return fehler;
            }

            IDataParameter[] parameter = _ErzeugeParameter(serverParameter, keyAgru, keyAaus, memo);

            try
            {
                _AbfragenAusfuehrer.FuehreStatementAus(serverParameter, _SqlStatement, parameter, CommandType.Text);
            }
            catch (Exception )
            {
                fehler.Add(string.Format("Probleme bei der U-Satz Erzeugung für ArtikelKey: {0} mit Änderung: {1}", keyAgru, memo), null);
            }

            return fehler;
        }

        private IDataParameter[] _ErzeugeParameter(ServerParameter serverParameter, int keyAgru, byte keyAaus, string memo)
        {
            return new[]
            {
                _AbfragenAusfuehrer.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                _AbfragenAusfuehrer.ErzeugeParameter("@KeyAgru", keyAgru),
                _AbfragenAusfuehrer.ErzeugeParameter("@KeyAaus", keyAaus),
                _AbfragenAusfuehrer.ErzeugeParameter("@BkorMemo", memo),
                _AbfragenAusfuehrer.ErzeugeParameter("@Editor", serverParameter.Editor)
            };
        }
    }
}
