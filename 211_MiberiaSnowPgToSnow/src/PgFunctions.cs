// Written for this build: PgNextDayReplacer and PgQuoteIdentReplacer select their calls by PgFunctions.X, which
// the first commit does not hold; the other PostgreSQL function replacers write the same keys as string literals
// ("TO_CHAR", "QUOTE_LITERAL", "EXTRACT").
namespace Miberia.Snow.PgToSnow
{
    /// <summary>Names of PostgreSQL built-in functions, as the function replacers select them.</summary>
    public static class PgFunctions
    {
        public const string NEXT_DAY = "NEXT_DAY";
        public const string QUOTE_IDENT = "QUOTE_IDENT";
    }
}
