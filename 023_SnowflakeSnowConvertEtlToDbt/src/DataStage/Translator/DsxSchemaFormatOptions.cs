/*
 * Maps schema-format delimiter and quote option values to file-format characters. A null return
 * means either the default applies or the value can't be expressed; in the latter case
 * unsupportedLabel is set so the caller can report it.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
    internal static class DsxSchemaFormatOptions
    {
        private const string DefaultFieldDelimiter = ",";

        public static string ResolveFieldDelimiter(string? delim, out string? unsupportedLabel)
        {
            unsupportedLabel = null;
            // An empty value, "none" or a comma all return null, since a comma is already the
            // default delimiter.
            if (string.IsNullOrEmpty(delim) || delim == "none" || delim == DefaultFieldDelimiter)
                return null;

            // "end" and "ws" have no equivalent; for example "ws" yields null with label
            // "DELIM=WS".
            if (delim == "end" || delim == "ws")
            {
                unsupportedLabel = "DELIM=" + delim.ToUpperInvariant();
                return null;
            }

            return delim;
        }

        public static string ResolveFieldOptionallyEnclosedBy(string? quote, out string? unsupportedLabel)
        {
            unsupportedLabel = null;
            // Any other value, for example "x", returns null with label "QUOTE 'x'".
            return quote switch
            {
                null or "none" => null,
                "double" => "\"",
                "single" => "'",
                _ => Unsupported(out unsupportedLabel, quote)
            };
        }

        private static string Unsupported(out string? unsupportedLabel, string quote)
        {
            unsupportedLabel = "QUOTE '" + quote + "'";
            return null;
        }
    }
}
