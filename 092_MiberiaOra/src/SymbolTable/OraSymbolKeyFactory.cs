/*
 * Oracle key factory, created once on first access and reused. It wires in Oracle mappings, type
 * solver and type analyzer, and decides when quotes can be stripped from an identifier.
 */
using System.Text.RegularExpressions;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Ora.SymbolTable
{
    public class OraSymbolKeyFactory : SqlSymbolKeyFactory
    {
        private static OraSymbolKeyFactory? instance = null;
        /// <summary>
        /// Matches names made only of ASCII letters, digits, underscore, dollar and hash.
        /// </summary>
        private static readonly Regex NonquotedIdentifierPattern = new Regex("^[a-zA-Z0-9_$#]+$", RegexOptions.Compiled);

        private OraSymbolKeyFactory()
            : base(new OraMappings())
        {
            TypeSolver = OraTypeSolver.Instance;
            TypeAnalyzer = OraTypeAnalyzer.Instance;
        }

        public static OraSymbolKeyFactory Instance => instance ?? (instance = new OraSymbolKeyFactory());

        protected override bool ShouldRemoveQuotes(string name)
        {
            // Quotes are stripped only for non-empty names that fit the pattern and for which
            // IsReservedWord is false; "ORDER_ID" qualifies, while "my col" keeps its quotes
            // because of the space.
            return !string.IsNullOrEmpty(name)
                && NonquotedIdentifierPattern.IsMatch(name)
                && !IsReservedWord(name);
        }
    }
}
