/*
 * Declares, within a partial ActiveReports section report class, five static read-only strings
 * naming report items: three eye items (the EYEITEM constants) and two result items.
 */
using System.Data.SqlClient;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;

namespace ZenviTra
{
    public partial class FundusExamReport : SectionReport
    {
        private static readonly string EYEITEM1_NAME = "眼底検査_シェイエ分類Ｈ_テキスト";
        private static readonly string EYEITEM2_NAME = "眼底検査_シェイエ分類Ｓ_テキスト";
        private static readonly string EYEITEM3_NAME = "眼底検査_キースワグナー分類_テキスト";
        private static readonly string METABO_NAME = "メタボ_判定結果";
        private static readonly string KAISO_NAME = "階層化_結果";
    }
}
