/*
 * Turns the current reader row into a manually entered article. Each catalog property pairs an
 * Artikeleigenschaft member with one column value rendered as text, and the article also gets a
 * picture name and a customer number. Sizes are not read here: the article starts with an empty
 * size list, and the row-grouping caller appends to it. Every column read goes through a query
 * executor, which must be injected through InitialisiereAbfragenAusfuehrer first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public class ManuelleArtikelErsteller : IManuelleArtikelErsteller
    {
        /// <summary>
        /// Null until InitialisiereAbfragenAusfuehrer runs, so Erstelle must not be called before
        /// that.
        /// </summary>
        private IAbfragenAusfuehrer _AbfragenAusfuehrer;

        public void InitialisiereAbfragenAusfuehrer(IAbfragenAusfuehrer abfragenAusfuehrer)
        {
            _AbfragenAusfuehrer = abfragenAusfuehrer;
        }

        public ManuellerArtikel Erstelle(IDataReader reader)
        {
            // Properties are added in this fixed list order. Most go through the generic helper,
            // which uses the column value's ToString text. Liefersaison keeps only the year number
            // of SAIS_VON, formatted with the invariant culture. Mwstsatz goes through the
            // percentage helper. Groessen starts as a new empty list so that sizes from this row
            // and later rows of the same article can be appended.
            var artikel = new ManuellerArtikel
                          {
                              Eigenschaften = new List<KatalogArtikelEigenschaft>
                                              {
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.GehorPzn1, "AGRU_FEDAS"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Marke, "AGRU_TRADEMARK"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Fkt, "AGRU_FKAT"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Fes, "AGRU_FERL"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Fon, "AGRU_FHPT"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Fun, "AGRU_FUNT"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Preis, "AGRU_WARENGRP"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Libezber, "AGRU_LIBEZ"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Lianr, "AAUS_LIANR"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Sohle, "SOHL_SOHLE"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Erlebnis, "ERLE_ERLEBNIS"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Absatz, "ABSA_ABSA"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Futter, "FUTT_FUTTER"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Weite, "WEIT_WEITE"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Form, "FORM_FORM"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Farbe, "FARB_FARBE"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Material, "MATR_MATR"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Branche, "BRAN_BRANCHE"),
                                                  _ErzeugeEigenschaft<byte>(reader, Artikeleigenschaft.Ggruppe, "SAIS_SAISON"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Hersteller, "AAUS_HERST_ANR"),
                                                  _ErzeugeEigenschaft<byte>(reader, Artikeleigenschaft.Status, "SAIS_JZKZ"),
                                                  _ErzeugeEigenschaft(Artikeleigenschaft.Liefersaison, _AbfragenAusfuehrer.ErmittleWert<DateTime>(reader, "SAIS_VON").Year.ToString(CultureInfo.InvariantCulture)),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Vertriebskundennr, "HERSTELLER"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Herkunftsland, "GRGA_GG_HERKUNFT"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.FarbeArtikel, "FARB_BEZ"),
                                                  _ErzeugeEigenschaftFuerMwst(reader, Artikeleigenschaft.Mwstsatz, "MWST_PROZ"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Kommentar, "AGRU_MEMO"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Lagerplatznr, "AAUS_LAGERPLATZ"),
                                                  _ErzeugeEigenschaft<string>(reader, Artikeleigenschaft.Material1, "MATR_BEZ"),
                                              },
                              Bildname = _AbfragenAusfuehrer.ErmittleWert<string>(reader, "AAUS_BILD_NAME"),
                              KundenNr = _AbfragenAusfuehrer.ErmittleWert<string>(reader, "MANS_VERTRIEBSKUNDENNR"),
                              Groessen = new List<ManuellerArtikelGroesse>()
                          };
            return artikel;
        }

        /// <summary>
        /// Reads one column as T and wraps its text in a property. The null check matters only for
        /// a reference type such as string, where null becomes an empty string. For a value type
        /// such as byte, the boxed value is never null, so its ToString text is used.
        /// </summary>
        private KatalogArtikelEigenschaft _ErzeugeEigenschaft<T>(IDataReader reader, Artikeleigenschaft eigenschaft, string wertKey)
        {
            var wert = _AbfragenAusfuehrer.ErmittleWert<T>(reader, wertKey);
            return _ErzeugeEigenschaft(eigenschaft, wert == null ? string.Empty : wert.ToString());
        }

        private KatalogArtikelEigenschaft _ErzeugeEigenschaftFuerMwst(IDataReader reader, Artikeleigenschaft eigenschaft, string wertKey)
        {
            // The column holds a fraction that is scaled by 100. The int cast then truncates
            // toward zero: 0.19 gives 19.00 and then "19", while 0.075 gives 7.5 and then "7". A
            // scaled value outside the int range makes the cast throw an OverflowException.
            var wert = _AbfragenAusfuehrer.ErmittleWert<decimal>(reader, wertKey) * 100m;
            return _ErzeugeEigenschaft(eigenschaft, ((int)wert).ToString(CultureInfo.InvariantCulture));
        }

        private KatalogArtikelEigenschaft _ErzeugeEigenschaft(Artikeleigenschaft eigenschaft, string wert)
        {
            // Id holds the enum member's numeric value as invariant text, and Typ holds the member
            // name. For example, Artikeleigenschaft.Marke yields Typ "Marke" and an Id equal to
            // the number behind Marke.
            return new KatalogArtikelEigenschaft
                   {
                       Id = ((int)eigenschaft).ToString(CultureInfo.InvariantCulture),
                       Wert = wert,
                       Typ = eigenschaft.ToString()
                   };
        }
    }
}
