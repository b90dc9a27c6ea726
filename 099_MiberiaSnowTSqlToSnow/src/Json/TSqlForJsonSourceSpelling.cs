/*
 * Checks whether an atom's recorded text fits its source span, either exactly or as that text
 * wrapped in one delimiter pair; a missing atom or location gives false, and IsNameIntact accepts
 * only simple names.
 */
namespace Miberia.Snow.TSqlToSnow.Json
{
    using Miberia.AnsiSql.AST;
    using Atom = Zenletia.Common.AST.Atom;
    using AstLocatorToken = Zenletia.Common.AST.AstLocatorToken;
    using FullLocation = Zenletia.Common.AST.FullLocation;

    /// <summary>
    /// Whether an atom's recorded spelling is its exact source text.
    /// </summary>
    public static class TSqlForJsonSourceSpelling
    {
        private static readonly char[] OpeningDelimiters = { '[', '"', '\'' };
        private const int DelimiterPairLength = 2;

        public static bool IsIntact(Atom atom, AstLocatorToken locator)
        {
            FullLocation location = default;
            if (atom == null || !Zenletia.Common.AST.NodeLocationExtensions.GetLocation(atom, locator, out location) || !location.IsValid)
            {
                return false;
            }

            string text = atom.Text;
            int span = location.Offset2 - location.Offset1;
            if (span == text.Length)
            {
                return true;
            }

            // Example: recorded text a b (length 3) over a span of 5 passes, as in [a b]; recorded
            // text [x] over a span of 5 fails because it already starts with an opening delimiter.
            return text.IndexOfAny(OpeningDelimiters) != 0 && span == text.Length + DelimiterPairLength;
        }

        public static bool IsNameIntact(SqlName name, AstLocatorToken locator)
            => name is SqlSimpleName simple && IsIntact(simple.Name, locator);
    }
}
