/*
 * Rewrites a T-SQL SELECT that a decorator has tagged with an accumulation kind into one generated
 * query, and refuses to apply when there is no such tag. NewNode reads the kind, the target
 * variable, the element count and the cut length from decorations on the original SELECT. It
 * passes them with the transformed node to the query builder. The built query is marked so it can
 * be recognised as an accumulation query; whenever the tag or the built query is missing, the base
 * row-dependent rewrite is used instead.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.AnsiSql.AST;
using ComponentModel = System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// This replacer converts T-SQL SELECT based accumulation assignments into an
    /// equivalent Snowflake SELECT query.
    /// </summary>
    [ComponentModel.Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [ComponentModel.Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSSelectAccumulationReplacer : TSqlToSSRowDependentSelectAssignReplacer
    {
        /// <summary>
        /// Takes the SELECTs the decorator gave an accumulation kind, which the base refuses.
        /// </summary>
        protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext context)
            => IsSnowScriptStatementSlot(context) && TSqlRowDependentSelectAssignAnalysis.IsAssignmentFromSource(node) &&
               TSqlDecorations.GetSelectAccumulationKind(node, context.ItemInstance) != null;

        protected override ISqlStatement NewNode(SqlSelect node, TSqlToSnowContext ctx)
        {
            // The decorations live on the pre-transform SELECT, so a missing original node or a
            // missing kind there falls back to the base rewrite.
            if (ctx.OriginalNode is not SqlSelect originalSelect
                || TSqlDecorations.GetSelectAccumulationKind(originalSelect, ctx.ItemInstance) is not { } accumulationKind)
            {
                return base.NewNode(node, ctx);
            }

            var variable = TSqlDecorations.GetSelectAccumulationVariable(originalSelect, ctx.ItemInstance);

            // The start value is produced lazily per head expression from the accumulation
            // variable, and a null result means the builder could not express this case.
            var generatedQuery = TSqlSelectAccumulationQuery.Build(
                node,
                accumulationKind,
                TSqlDecorations.GetSelectAccumulationElementCount(originalSelect, ctx.ItemInstance),
                head => TSqlSelectAccumulationUdf.StartValue(variable, head, ctx),
                TSqlDecorations.GetSelectAccumulationCutLength(originalSelect, ctx.ItemInstance),
                ctx);

            if (generatedQuery == null)
            {
                return base.NewNode(node, ctx);
            }

            // The returned query is tagged before it leaves so that other code can identify it by
            // decoration.
            TSqlDecorations.MarkSelectAccumulationQuery(generatedQuery, ctx.ItemInstance);
            return generatedQuery;
        }
    }
}
