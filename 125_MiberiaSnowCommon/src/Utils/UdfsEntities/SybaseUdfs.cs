/*
 * Registers the Sybase helper routines as a MEF-exported LanguageUdf. Language is assigned once in
 * the constructor, and all eight entries are marked for creation with no dependency sets.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities
{
    using System.ComponentModel.Composition;
    [Export(typeof(LanguageUdf))]
    public class SybaseUdfs : LanguageUdf
    {
        public override string Language { get; }
        public override List<UdfHelper> Helpers { get; }
        public SybaseUdfs()
        {
            Language = "Sybase";
            // The seven interval routines DAYS_UDF through YEARS_UDF each map one-to-one to a
            // script named after the routine, so none shares a file the way the Oracle and shared
            // lists do.
            Helpers =
            [
                new UdfHelper ( "DAYS_UDF", "DAYS_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper ( "HOURS_UDF", "HOURS_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper ( "MINUTES_UDF", "MINUTES_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper ( "MONTHS_UDF", "MONTHS_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper ( "SECONDS_UDF", "SECONDS_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper ( "WEEKS_UDF", "WEEKS_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper ( "YEARS_UDF", "YEARS_UDF.sql", SourceLanguage.Sybase, shouldCreateUdf: true ),
                new UdfHelper("MONTHNAME_UDF", "MONTHNAME_UDF.sql", SourceLanguage.Transact, shouldCreateUdf: true )
            ];
        }
    }
}
