/*
 * Registers a single SSIS helper, FINDSTRING_UDF, as a MEF-exported LanguageUdf, with Language
 * assigned once in the constructor.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities

{
    using System.ComponentModel.Composition;
    [Export(typeof(LanguageUdf))]
    public class SsisUdfs : LanguageUdf
    {
        public override string Language { get; }
        public override List<UdfHelper> Helpers { get; }
        public SsisUdfs()
        {
            Language = "SSIS";
            Helpers =
            [
                new UdfHelper ( "FINDSTRING_UDF", "FINDSTRING_UDF.sql", SourceLanguage.SSIS, shouldCreateUdf: true ),
            ];
        }
    }
}
