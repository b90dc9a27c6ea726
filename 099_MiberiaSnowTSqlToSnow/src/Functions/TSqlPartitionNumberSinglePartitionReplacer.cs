/*
 * Replaces T-SQL `$PARTITION.fn(x)` calls in two ways. The single-partition replacer checks the
 * call in IsApplicable and fixes a partition number when the argument is NULL or when the function
 * has one partition number. NewNode then tags the original call as a transformation and emits that
 * number as an integer literal. The truncated-argument replacer only gives its base class the
 * Truncate conversion kind and the TRUNC wrapping of the argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;

using System.ComponentModel.Composition;

using ExtendedAstDelegate = Miberia.Snow.TSqlToSnow.TSqlSingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext, int>;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites a proven <c>$PARTITION.fn(x)</c> call to its fixed partition number when the argument is
/// <c>NULL</c> or the function yields a single partition number.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlPartitionNumberSinglePartitionReplacer : ExtendedAstDelegate
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// With AnyKey instead of a function name, matching calls are picked out by TryGetProvenCall in
    /// IsApplicable.
    /// </summary>
    protected override object SelectionKey { get; } = AnyKey;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context, out int localCtx)
    {
        // The out value must be set on every path, including the early false return.
        localCtx = 1;
        if (!TSqlPartitionNumberCall.TryGetProvenCall(
                node,
                context,
                out _,
                out var partitionFn,
                out var argument))
        {
            return false;
        }

        // A NULL argument is accepted however many partition numbers the function has, and it gets
        // the function's own NULL partition number.
        if (ExpressionUtils.IsNullExpression(argument))
        {
            localCtx = TSqlPartitionNumberCall.GetNullArgumentPartitionNumber(partitionFn);
            return true;
        }

        // The first-value number is stored before the single-partition test, but the call is only
        // applicable when that test passes.
        localCtx = TSqlPartitionNumberCall.GetFirstValuePartitionNumber(partitionFn);
        return TSqlPartitionNumberCall.HasSinglePartitionNumber(partitionFn);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx, ref int localCtx)
    {
        // The status goes on the original call when the context holds one as a function
        // expression; otherwise no status is set.
        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

        // Whatever number arrives in localCtx becomes the literal, so `$PARTITION.fn(NULL)` turns
        // into that function's NULL partition number.
        return Sql.LiteralExpr(Sql.Literal(localCtx));
    }
}

/// <summary>
/// Partition-number replacer that wraps the <c>$PARTITION.pf(x)</c> argument in <c>TRUNC</c>.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlPartitionNumberTruncatedArgumentReplacer : TSqlPartitionNumberFunctionReplacer
{
    /// <summary>
    /// For example, an argument x is emitted as `TRUNC(x)` by ConvertArgument.
    /// </summary>
    protected override TSqlPartitionNumberArgumentConversion Conversion { get; } = TSqlPartitionNumberArgumentConversion.Truncate;

    protected override SqlExpr ConvertArgument(SqlExpr argument) => Sql.FunctionExpr(
        Sql.SingleNameExpr((SqlIdent)"TRUNC"),
        Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(argument))));
}
