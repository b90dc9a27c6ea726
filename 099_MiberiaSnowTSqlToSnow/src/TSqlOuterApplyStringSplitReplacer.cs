using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    // Lowers a table-valued function marked as an OUTER APPLY string split (on the node itself
    // or on the original node) into a lateral flatten row source.
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOuterApplyStringSplitReplacer
        : TSqlSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableFactor, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// AnyKey is used so that the selection does not depend on the function name; applicability
        /// rests only on the decoration.
        /// </summary>
        protected override object SelectionKey =>
            ExtensibleAstDelegate<SqlTableValuedFunctionCall, TSqlToSnowContext>.AnyKey;

        protected override bool IsApplicable(SqlTableValuedFunctionCall node,
            TSqlToSnowContext context)
            => TSqlOuterApplyStringSplitDecorations.IsLoweredOuterApplyStringSplit(node,
                   context.ItemInstance) ||
               context.OriginalNode is SqlTableValuedFunctionCall original &&
               TSqlOuterApplyStringSplitDecorations.IsLoweredOuterApplyStringSplit(original,
                   context.ItemInstance);

        protected override SqlTableFactor NewNode(SqlTableValuedFunctionCall node,
            TSqlToSnowContext ctx)
        {
            var flatten = OuterApplyStringSplitLowerer.BuildFlattenRowSource(node);

            // A separator outside ASCII in the original function call is reported.
            if (OuterApplyStringSplitLowerer.HasNonAsciiSeparator(
                    ctx.OriginalNode as SqlTableValuedFunctionCall ?? node))
            {
                EwiProcessor.AddEwiDecoration(flatten, ctx, IssueName.OuterApplyStringSplitNonAscii);
            }

            return flatten;
        }
    }
}
