/*
 * Reads, for a client and article group, the end dates of promotions, using one hand-written
 * query. HoleKennzahlenPromotion binds @Mandant and @KeyAgru and runs that query through the base
 * class. Each result row is then turned into a KennzahlenWertePromotion holding one nullable date.
 * Storing, deleting and key checks are not supported and throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class KennzahlenWertePromotionMapper : DatenMapper<KennzahlenWertePromotion>, IKennzahlenWertePromotionMapper
    {
        private string _SqlSelectKennzahlwerteFuerLetztePromotion;

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The first part lists the end dates of promotions that are running now. The second
            // part adds the latest end date of any promotion. Because it is an aggregate without
            // GROUP BY, the second part always returns one row, holding NULL if nothing matches.
            // UNION drops duplicate dates and takes its column name akti_bis from the first part.
            this._SqlSelectKennzahlwerteFuerLetztePromotion =
@"
SELECT akti_bis
  FROM dbo.akpo
    LEFT JOIN dbo.akti ON akpo_mandant = akti_mandant
                      AND akpo_aktion = akti_aktion
 WHERE akpo_Mandant = @Mandant 
   AND akti_bis IS NOT NULL 
   AND akti_bis >= GETDATE()
   AND akti_ab <= GETDATE()
   AND akpo_key_agru = @KeyAgru
UNION    
SELECT MAX(akti_bis)
  FROM dbo.akpo
    LEFT JOIN dbo.akti ON akpo_mandant = akti_mandant
                      AND akpo_aktion = akti_aktion
 WHERE akpo_Mandant = @Mandant 
   AND akti_bis IS NOT NULL
   AND akpo_key_agru = @KeyAgru
";

        }

        public IList<KennzahlenWertePromotion> HoleKennzahlenPromotion(ServerParameter serverParameter, int keyAgru)
        {
            IDataParameter[] parameterListe = this._ErstelleParameterListe(serverParameter, keyAgru);
            return this._FuehreSqlStatementAus(serverParameter, parameterListe, this._SqlSelectKennzahlwerteFuerLetztePromotion);
         }

        /// <inheritdoc/>
        public override KennzahlenWertePromotion ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            KennzahlenWertePromotion abbildung = new KennzahlenWertePromotion();

            // Nullable, because the MAX branch yields NULL when the article group has no promotion
            // with an end date.
            abbildung.LetztePromotion = this._ErmittleWert<DateTime?>(datensatz,"akti_bis");
            abbildung.Status = ElementStatus.Gueltig;

            return abbildung;
        }

        private IDataParameter[] _ErstelleParameterListe(ServerParameter serverParameter, int keyAgru)
        {
            
            List<IDataParameter> parameters = new List<IDataParameter>();

            parameters.Add(Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant));
            parameters.Add(Abfragen.ErzeugeParameter("@KeyAgru", keyAgru));

            return parameters.ToArray();
        }



        protected override void _PruefeSchluesselFelder(KennzahlenWertePromotion element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Left empty, since this mapper defines no generated statements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

       

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(KennzahlenWertePromotion element)
        {
            throw new NotSupportedException();
        }

    protected override IDataParameter[]_ErstelleParameterListeFuerSpeicherung(KennzahlenWertePromotion element)
        {
            throw new NotSupportedException();
        }
    }
}
