/*
 * Builds symbol keys for Hive names: the pattern matches a bare token or a backtick-quoted name,
 * and CreateKey turns each match into a SymbolKey, dropping backticks only for plain alphanumeric,
 * non-reserved names. Type solving and analysis use the Hive singletons.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Text.RegularExpressions;

namespace Miberia.Hv.SymbolTable
{
    public class HvSymbolKeyFactory : SqlSymbolKeyFactory
    {
        static HvSymbolKeyFactory instance;
        public override AnsiTypeSolver TypeSolver { get; set; } = HvTypeSolver.Instance;
        public override SqlTypeAnalyzer TypeAnalyzer { get; set; } = HvTypeAnalyzer.Instance;

        /// <summary>
        /// Passes null to the base constructor; the type solver and analyzer come from the property
        /// initializers above.
        /// </summary>
        protected HvSymbolKeyFactory() : base(null)
        {
        }

        public static HvSymbolKeyFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new HvSymbolKeyFactory();
                return instance;
            }
        }

        /// <summary>
        /// NOTE: doesn't match quoted value "File"
        /// </summary>
        /// <value>The expected quoted pattern.</value>
        protected override string ExpectedQuotedPattern => @"[\w#${}:]+|`([^`]+)`";


        /// <summary>
        /// True only for a non-empty, purely alphanumeric name that is not a reserved word; any
        /// other name keeps its backticks in the key.
        /// </summary>
        protected override bool ShouldRemoveQuotes(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.ContainsOnlyAlphaNumericCharacters()
                && !IsReservedWord(name);
        }

        /// <summary>
        /// Group 1 succeeds only for the backtick alternative: `sales` gives key sales unless it is
        /// reserved, `my col` keeps the whole match with backticks, and a bare token such as abc1
        /// is used as matched.
        /// </summary>
        protected override ISymbolKey CreateKey(Match match)
        {
            if (match.Groups[1].Success)
            {
                var name = match.Groups[1].Value;
                if (ShouldRemoveQuotes(name))
                    return new SymbolKey(name);
                else
                    return new SymbolKey(match.Value);
            }
            else
                return new SymbolKey(match.Value);
        }
    }
}
