/*
 * Marks OREPLACE calls, matched by name in any letter case, at every argument after the first
 * whose value contains an x'...' hex literal. Later stages read the decoration set on those
 * arguments.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Marks the hex literal arguments after the first one in <c>OREPLACE</c>
    /// calls so later conversion can rewrite them.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdHexArgumentPreprocess : BaseSearchAstDelegate<SqlFunctionExpr, T12PreProcessContext>
    {
        private const string FunctionName = "OREPLACE";
        /// <summary>
        /// The pattern is not anchored, so a value containing a hex literal anywhere matches. With
        /// IgnoreCase, an X prefix and upper-case digits also match.
        /// </summary>
        private const string HexPattern = "x'[0-9a-fA-F]+'";

        protected override bool IsApplicable(SqlFunctionExpr node, T12PreProcessContext ctx)
        {
            return FunctionArgumentUtils
                .GetFunctionName(node)
                .Equals(FunctionName, System.StringComparison.OrdinalIgnoreCase);
        }

        protected override void Visit(SqlFunctionExpr node, T12PreProcessContext ctx)
        {
            // The first argument is skipped and never marked, whatever its value.
            foreach (var argument in node.ArgumentList.Arguments.Skip(1).ToList()
                .Where(argument => IsHexConstant(argument.GetExpr().GetValue())))
            {
                TdDecorations.SetDecorationIsHexFormat(argument, ctx.ItemInstance);
            }
        }

        private static bool IsHexConstant(string input)
        {
            // A null or empty argument value is rejected before the regex runs.
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input, HexPattern, RegexOptions.IgnoreCase);
        }
    }
}
