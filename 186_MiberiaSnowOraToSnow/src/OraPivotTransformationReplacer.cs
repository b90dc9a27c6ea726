/*
 * Handles Oracle PIVOT and UNPIVOT table references during Oracle-to-Snowflake conversion. A pivot
 * with more than one aggregate is handed to OraPivotMultiAggregateRewriter, while every other node
 * is returned as is. If the rewrite fails, the original node is returned and its pivot clause gets
 * a FUNCTION_NOT_SUPPORTED issue. The class is exported for MEF composition under "Ora->Snow".
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPivotTransformationReplacer :
        OraSingleReplaceAstDelegate<SqlPivotUnpivotTableReference, SqlTableReference, OraToSnowContext>
    {
        private const string MultipleFunction = "MULTIPLE FUNCTION";
        private const string PivotResultAlias = "pivot_result";
        private const string FirstPivotAlias = "first_pivot";
        private const string SecondPivotAlias = "second_pivot";

        protected override SqlTableReference NewNode(SqlPivotUnpivotTableReference node, OraToSnowContext ctx)
        {
            SqlTableReference result = node;
            bool manualReviewNeeded = false;

            if (node.PivotUnpivot is SqlPivotOperation pivotOperation &&
                pivotOperation.AggregateFunctionList?.Count > 1)
            {
                // Decorations are read from the context's original node when it is a pivot
                // reference, falling back to the current node.
                var originalNode = ctx.OriginalNode as SqlPivotUnpivotTableReference ?? node;
                string defaultAlias = PivotResultAlias;
                // For stacked pivots, an inner pivot whose parent is a pivot is named first_pivot,
                // and an outer pivot whose source is a pivot is named second_pivot. Any other
                // pivot is named pivot_result. The name is used only if the pivot has no alias of
                // its own.
                if (ctx.Parent is SqlPivotUnpivotTableReference)
                {
                    defaultAlias = FirstPivotAlias;
                }
                else if (originalNode.TableReference is SqlPivotUnpivotTableReference)
                {
                    defaultAlias = SecondPivotAlias;
                }

                if (!OraPivotMultiAggregateRewriter.TryRewrite(
                    node,
                    originalNode,
                    ctx,
                    defaultAlias,
                    out result))
                {
                    manualReviewNeeded = true;
                }
            }

            // Decorations are copied onto result whether or not a rewrite happened.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(result, node, true);

            if (manualReviewNeeded)
            {
                // The issue goes on the pivot clause of the returned node, because on failure
                // result is the original node.
                EwiProcessor.AddEwiDecoration(
                    node.PivotUnpivot,
                    ctx,
                    IssueName.FUNCTION_NOT_SUPPORTED,
                    CommentPos.Prefix,
                    MultipleFunction);
            }

            return result;
        }
    }
}
