/*
 * Rewrites LEN calls whose argument resolves to a binary, row-version or numeric type into the
 * node built by TSqlLenFunctionReplacerHelper.ReplaceWithLength. It first requires the base LEN
 * check to pass, then resolves the argument type through the helper, at Highest priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlLenOfNonCharacterArgumentReplacer : TSqlLenFunctionReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            if (!base.IsApplicable(node, context))
                return false;
            SqlType? type = TSqlLenFunctionReplacerHelper.ResolvedType(node, context);

            // An unresolved type makes this replacer decline, leaving the node unchanged here.
            if (type == null)
                return false;

            return type.Value.IsBinary() ||
                   IsRowVersion(type.Value) ||
                   type.Value.IsIsNumeric();
        }

        /// <summary>
        /// RowVersion and Timestamp are treated as one row-version case.
        /// </summary>
        private static bool IsRowVersion(SqlType type)
        {
            return type == SqlType.RowVersion || type == SqlType.Timestamp;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return TSqlLenFunctionReplacerHelper.ReplaceWithLength(node, ctx);
        }
    }
}
