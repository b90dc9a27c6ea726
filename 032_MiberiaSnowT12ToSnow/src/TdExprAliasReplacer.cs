/*
 * Matches an aliased expression whose expression is a call to replace, regexp, upper or lower,
 * with a plain column name as its first argument. Such an alias is accepted only when
 * CollationUtils reports collated arguments. The replacer runs at low priority, and the
 * replacement node it returns is null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExprAliasReplacer : TdSingleReplaceAstDelegate<SqlExprAlias, SqlExprAlias, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Names are compared with OrdinalIgnoreCase, so UPPER and upper both match; the name is
        /// read without qualifiers through NameFormat.NameOnly.
        /// </summary>
        private static HashSet<string> FunctionNames { get; }= new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "replace",
            "regexp",
            "upper",
            "lower"
        };

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlExprAlias node, T12ToSnowReplacerContext context)
        {
            // Every structural test must pass before the collation check runs; any other alias
            // shape returns false.
            if (node.Expr is SqlFunctionExpr function &&
                function.Name is SqlSingleNameExpr nameExpr &&
                FunctionNames.Contains(nameExpr.GetName(NameFormat.NameOnly)) &&
                function.ArgumentList.Arguments.FirstOrDefault() is SqlArgument arguments &&
                arguments.Expr is SqlExprName)
            {
                return CollationUtils.ArgumentsHaveCollate(node, context);
            }

            return false;
        }

        protected override SqlExprAlias NewNode(SqlExprAlias node, T12ToSnowReplacerContext ctx)
        {
            return null;
        }
    }
}
