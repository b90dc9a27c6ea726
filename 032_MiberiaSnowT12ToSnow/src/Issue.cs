using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// The names the Teradata type replacers report their issues under, over the 012 names of the same meaning.
    /// </summary>
    internal static class Issue
    {
        /// <summary>A CLOB turned into VARCHAR (TdClobTypeReplacer).</summary>
        public const IssueName CLOB_TYPE_NOT_SUPPORTED = IssueName.ClobTypeNotSupported;

        /// <summary>An IMAGE or VARBINARY turned into BINARY (TdBlobTypeReplacer).</summary>
        public const IssueName TERADATA_VARBINARYE_TYPE_NOT_SUPPORTED = IssueName.TeradataVarbinaryTypeNotSupported;
    }
}
