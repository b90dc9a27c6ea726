/*
 * Registers the PostgreSQL helper routines as another MEF export of LanguageUdf. Each UdfHelper is
 * tagged SourceLanguage.PostgreSQL and marked for creation, and no entry declares UdfDependencies.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities
{
    using System.ComponentModel.Composition;
    [Export(typeof(LanguageUdf))]
    public class PgUdfs : LanguageUdf
    {
        public override string Language => "PostgreSQL";
        public override List<UdfHelper> Helpers { get; }
        public PgUdfs()
        {
            // The collection expression builds the List<UdfHelper> in written order. Six routines,
            // DAY_OF_WEEK_UDF through WEEK_NUMBER_UDF, point at the same
            // TO_CHAR_FORMAT_ELEMENTS_UDF.sql script. SharedUdfs uses that same file name for its
            // date-format routines under SourceLanguage.NONE.
            Helpers =
            [
                new UdfHelper ( "FOUND_UDF", "FOUND_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "RAISE_MESSAGE_UDP", "RAISE_MESSAGE_UDP.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "STRING_FORMAT_UDF", "STRING_FORMAT_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "DAY_OF_WEEK_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "ERA_INDICATORS_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "ERA_INDICATORS_WITH_POINTS_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "MERIDIAN_INDICATORS_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "MERIDIAN_INDICATORS_WITH_POINTS_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "WEEK_NUMBER_UDF", "TO_CHAR_FORMAT_ELEMENTS_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true ),
                new UdfHelper ( "INTEGER_BITSHIFTLEFT_UDF", "INTEGER_BITSHIFTLEFT_UDF.sql", SourceLanguage.PostgreSQL, shouldCreateUdf: true )
            ];
        }
    }
}
