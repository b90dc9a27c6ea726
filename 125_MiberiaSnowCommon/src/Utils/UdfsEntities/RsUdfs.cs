/*
 * Registers the RedShift helper routines as a MEF-exported LanguageUdf, each tagged
 * SourceLanguage.RedShift and none declaring dependency sets.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities
{
    using System.ComponentModel.Composition;
    [Export(typeof(LanguageUdf))]
    public class RsUdfs : LanguageUdf
    {
        public override string Language => "RedShift";
        public override List<UdfHelper> Helpers { get; }
        public RsUdfs()
        {
            // Unlike every entry in the sibling lists, STRTOL_UDF and CRC32_UDF pass
            // shouldCreateUdf: false. They stay listed with their scripts but carry the opposite
            // flag from the four entries above them.
            Helpers =
            [
                new UdfHelper ("OBJECT_SET_UDF", "OBJECT_SET_UDF.sql", SourceLanguage.RedShift, shouldCreateUdf: true),
                new UdfHelper ("OBJECT_KEEP_UDF", "OBJECT_KEEP_UDF.sql", SourceLanguage.RedShift, shouldCreateUdf: true),
                new UdfHelper ("GET_TIMEZONE_UDF", "GET_TIMEZONE_UDF.sql", SourceLanguage.RedShift, shouldCreateUdf: true),
                new UdfHelper ("MURMUR3_32_HASH_UDF", "MURMUR3_32_HASH_UDF.sql", SourceLanguage.RedShift, shouldCreateUdf: true),
                new UdfHelper ("STRTOL_UDF", "STRTOL_UDF.sql", SourceLanguage.RedShift, shouldCreateUdf: false),
                new UdfHelper ("CRC32_UDF", "CRC32_UDF.sql", SourceLanguage.RedShift, shouldCreateUdf: false)
            ];
        }
    }
}
