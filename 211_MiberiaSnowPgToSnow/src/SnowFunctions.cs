// Written for this build: the PostgreSQL replacers (PgQuoteIdentReplacer, PgJsonExtractPathReplacer) name the
// Snowflake functions they emit by SnowFunctions.X, which the first commit does not hold.
namespace Miberia.Snow.PgToSnow
{
    /// <summary>Names of the Snowflake built-in functions the PostgreSQL conversion emits.</summary>
    public static class SnowFunctions
    {
        public const string REPLACE = "REPLACE";
        public const string CONCAT = "CONCAT";
        public const string JSON_EXTRACT_PATH_TEXT = "JSON_EXTRACT_PATH_TEXT";
        public const string TRY_PARSE_JSON = "TRY_PARSE_JSON";
        public const string ARRAY_TO_STRING = "ARRAY_TO_STRING";
    }
}
