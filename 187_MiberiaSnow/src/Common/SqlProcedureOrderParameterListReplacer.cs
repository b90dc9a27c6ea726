using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Replaces a procedure or function parameter list whose parameters carry
/// default values with a list ordered so that every defaulted parameter
/// follows every non-defaulted one.
///
/// <para>
/// The replacer never writes to its input: it reads the original list, emits a
/// brand-new list in the established order, and stores the original
/// declaration order in context, keyed by the procedure or function name.
/// </para>
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlProcedureOrderParameterListReplacer : SingleReplaceAstDelegate<SqlParameterList, SqlParameterList, ToSnowContext>
{
    /// <summary>
    /// Acts only inside a procedure, a function or a function converted to a
    /// procedure, and only when a defaulted parameter is followed by another
    /// parameter.
    /// </summary>
    /// <param name="node">The parameter list being replaced.</param>
    /// <param name="context">The SnowConvert context.</param>
    /// <returns>True when the list needs reordering inside the database object.</returns>
    protected override bool IsApplicable(SqlParameterList node, ToSnowContext context)
    {
        return (context.IsInsideProcedure ||
                context.IsInsideFunction ||
                context.IsInsideFunctionConvertedToProcedure)
            && HasDefaultBeforeAnotherParameter(node);
    }

    /// <summary>
    /// Builds the replacement list in emission order, records the original
    /// declaration order in context, and marks the rewrite with
    /// <see cref="IssueName.ReorderedNamedParameterList" />.
    /// </summary>
    /// <param name="node">The original parameter list.</param>
    /// <param name="ctx">The SnowConvert context the order is recorded in.</param>
    /// <returns>A new list in the established order, or <paramref name="node" /> marked with an EWI when the order cannot be established.</returns>
    protected override SqlParameterList NewNode(SqlParameterList node, ToSnowContext ctx)
    {
        // A null result means at least one parameter is not a concrete Snowflake declaration, so
        // no one-to-one mapping from source positions to emitted arguments can be proven and the
        // list is left in place with an EWI instead of being reordered.
        var emittedArgumentKinds = ClassifyEmittedArguments(node);
        if (emittedArgumentKinds is null)
        {
            return MarkUnestablishedOrder(node, ctx);
        }

        // Even when a default precedes another parameter, the emitted order may already be
        // acceptable; returning the same node then skips both the EWI and the recorded order.
        if (!SnowflakeParameterOrder.RequiresReorder(emittedArgumentKinds))
        {
            return node;
        }

        // The emission order holds indexes into the source order, so it must come from the same
        // list that BuildList walks; a stale or shorter order would drop or repeat parameters.
        var result = BuildList(node, SnowflakeParameterOrder.EmissionOrder(emittedArgumentKinds), ctx);
        // Only procedures get the reorder EWI; a plain function is still reordered and its
        // original order recorded, but without the decoration.
        if (ctx.IsInsideProcedure || ctx.IsInsideFunctionConvertedToProcedure)
        {
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.ReorderedNamedParameterList,
                CommentPos.Left);
        }

        // The original order is stored only after a successful reorder, so entries exist just for
        // objects whose parameter positions actually changed.
        StoreOriginalParameterNames(node, ctx);
        return result;
    }

    /// <summary>
    /// Whether an item formats into one Snowflake argument.
    /// </summary>
    /// <param name="parameter">The parameter to classify.</param>
    /// <returns>True for concrete Snowflake parameter declarations; false otherwise.</returns>
    protected virtual bool DescribesEmittedArgument(SqlParameterDeclaration parameter)
    {
        return parameter is SfParameterDeclaration;
    }

    /// <summary>
    /// Whether some parameter carries a default value and is followed by
    /// another parameter.
    /// </summary>
    /// <param name="nodeParameterList">The parameter list to inspect.</param>
    /// <returns>True when a defaulted parameter precedes another parameter.</returns>
    public static bool HasDefaultBeforeAnotherParameter(SqlParameterList nodeParameterList)
    {
        if (nodeParameterList.ParametersDeclarionList.Count == 0)
        {
            return false;
        }

        // Example: (a = 1, b) sets the flag on b because a default was seen earlier; (a, b = 1)
        // never does, since nothing follows the default.
        var seenDefault = false;
        var hasDefaultBeforeAnother = false;
        nodeParameterList.ParametersDeclarionList.ForEach((item, _) =>
        {
            if (seenDefault)
            {
                hasDefaultBeforeAnother = true;
            }

            if (item.IsDefaultValue())
            {
                seenDefault = true;
            }
        });

        return hasDefaultBeforeAnother;
    }

    private static SqlParameterList BuildList(
        SqlParameterList nodeParameterList,
        List<int> emissionOrder,
        ToSnowContext ctx)
    {
        var sourceOrder = new List<SqlParameterDeclaration>();
        nodeParameterList.ParametersDeclarionList.ForEach((item, _) => sourceOrder.Add(item));

        var reordered = new List<SqlParameterDeclaration>(sourceOrder.Count);
        // Each source index is copied once per occurrence in the emission order; the result has
        // exactly as many items as the emission order, not the source list.
        foreach (var sourceIndex in emissionOrder)
        {
            reordered.Add(sourceOrder[sourceIndex]);
        }

        var parameterSequence = Sequence.Create<SqlParameterDeclaration, SqlComma>(reordered);
        return nodeParameterList.Copy(parametersDeclarionList: parameterSequence, trackerTokenSource: ctx);
    }

    private void StoreOriginalParameterNames(SqlParameterList originalNode, ToSnowContext ctx)
    {
        var procedureOrFunctionName = ctx.ProcedureOrFunctionName;
        // Without a procedure or function name there is no key, so nothing is recorded and callers
        // looking up the original order will find no entry.
        if (string.IsNullOrEmpty(procedureOrFunctionName))
        {
            return;
        }

        var paramNames = new List<string>();
        originalNode.ParametersDeclarionList.ForEach((item, _) =>
        {
            paramNames.Add(item.GetParameterName());
        });

        // A later list for the same name overwrites the earlier entry rather than merging with it.
        ctx.ReorderedProcedureParameters[procedureOrFunctionName] = paramNames;
    }

    private SqlParameterList MarkUnestablishedOrder(SqlParameterList node, ToSnowContext ctx)
    {
        var result = node;
        EwiProcessor.AddEwiDecoration(
            result,
            ctx,
            IssueName.UnknownNodeReached,
            CommentPos.Left,
            "SqlParameterList");
        return result;
    }

    /// <summary>
    /// Classifies each parameter as the downstream pipeline would format it.
    /// </summary>
    /// <param name="nodeParameterList">The list being ordered.</param>
    /// <returns>The kinds, or null when the list has no proven one-to-one correspondence.</returns>
    private List<SnowflakeParameterKind>? ClassifyEmittedArguments(SqlParameterList nodeParameterList)
    {
        var kinds = new List<SnowflakeParameterKind>();
        var established = true;
        nodeParameterList.ParametersDeclarionList.ForEach((item, _) =>
        {
            // One unrecognised item makes the whole classification fail; the remaining items are
            // still visited but their kinds are discarded.
            if (!DescribesEmittedArgument(item))
            {
                established = false;
                return;
            }

            // INOUT is grouped with OUT here, so both count as output-only for ordering.
            var isOutputOnly = item.GetParameterMode() is ParameterModeKind.Out or ParameterModeKind.InOut;
            kinds.Add(SnowflakeParameterOrder.Classify(isOutputOnly, item.IsDefaultValue()));
        });

        return established ? kinds : null;
    }
}
