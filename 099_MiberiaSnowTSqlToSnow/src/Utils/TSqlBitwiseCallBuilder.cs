/*
 * Builds a two-argument bitwise function call from transformed operands, using the untransformed
 * operands to detect BIT values. Bit operands are cast to INT through
 * TSqlBitCharacterRendering.AsDigit. The result is cast to BOOLEAN when both sides are bit, or
 * when a bit operand meets a binary operand. When an EWI processor and both original operands are
 * available, building is delegated to TSqlBinaryBitwiseOperand.ConvertOperation; otherwise a plain
 * call is emitted.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

using Miberia.AnsiSql.AST;

public static class TSqlBitwiseCallBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly Transact.Sql.Ast.TSqlEmit TSql = Transact.Sql.Ast.TSqlEmit.Instance;

    public static SqlExpr Build<TOriginal>(
        string functionName,
        SqlExpr left,
        SqlExpr right,
        Zenletia.Common.AST.IAst originalNode,
        TSqlToSnowContext ctx,
        Miberia.Snow.Assessment.IEwiProcessor? ewiProcessor = null)
        where TOriginal : SqlExpr
    {
        SqlExpr? sourceLeft = null;
        SqlExpr? sourceRight = null;

        // Original operands are recovered only when the original node matches TOriginal and is an
        // arithmetic operation or a T-SQL XOR. In every other case both stay null, so neither
        // operand is treated as bit.
        if (originalNode is TOriginal originalLeaf)
        {
            (sourceLeft, sourceRight) = originalLeaf switch
            {
                SqlCalculationOperation originalOperation => (originalOperation.Left, originalOperation.Right),
                Transact.Sql.Ast.TSqlBitwiseExclusiveOr originalXor => (originalXor.Left, originalXor.Right),
                _ => (null, null)
            };
        }

        return BuildCall(functionName, left, right, sourceLeft, sourceRight, ctx, ewiProcessor);
    }

    /// <summary>
    /// Passes no EWI processor, so this overload always emits a plain call and never sets the
    /// binary-as-bit case.
    /// </summary>
    public static SqlExpr Build(
        string functionName,
        SqlExpr left,
        SqlExpr right,
        SqlExpr sourceLeft,
        SqlExpr sourceRight,
        TSqlToSnowContext ctx)
        => BuildCall(functionName, left, right, sourceLeft, sourceRight, ctx, null);

    private static SqlExpr BuildCall(
        string functionName,
        SqlExpr left,
        SqlExpr right,
        SqlExpr? sourceLeft,
        SqlExpr? sourceRight,
        TSqlToSnowContext ctx,
        Miberia.Snow.Assessment.IEwiProcessor? ewiProcessor)
    {
        // Bit detection runs on the source operands, but the INT cast is applied to the
        // transformed ones.
        var bitLeft = sourceLeft is not null && IsBitOperand(sourceLeft, ctx);
        var bitRight = sourceRight is not null && IsBitOperand(sourceRight, ctx);
        if (bitLeft)
        {
            left = TSqlBitCharacterRendering.AsDigit(left);
        }

        if (bitRight)
        {
            right = TSqlBitCharacterRendering.AsDigit(right);
        }

        // Requires a processor. The flag is set when a bit operand is paired with an opposite
        // operand that resolves as a binary leaf.
        var binaryValuesAsBit = ewiProcessor is not null
            && ((bitLeft && sourceRight is not null && TSqlBitwiseOperandClassifier.ResolveBinaryLeaf(sourceRight, ctx))
                || (bitRight && sourceLeft is not null && TSqlBitwiseOperandClassifier.ResolveBinaryLeaf(sourceLeft, ctx)));

        var call = CreateCall(functionName, left, right, sourceLeft, sourceRight, ctx, ewiProcessor, binaryValuesAsBit);
        // Example: bit a with bit b gives fn(a as INT, b as INT) cast to BOOLEAN. Bit a with a
        // non-bit, non-binary operand b gives only fn(a as INT, b).
        return (bitLeft && bitRight) || binaryValuesAsBit
            ? Sql.ExplicitCast(call, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)))
            : call;
    }

    private static SqlFunctionExpr CreateCall(
        string functionName,
        SqlExpr left,
        SqlExpr right,
        SqlExpr? sourceLeft,
        SqlExpr? sourceRight,
        TSqlToSnowContext ctx,
        Miberia.Snow.Assessment.IEwiProcessor? ewiProcessor,
        bool binaryValuesAsBit)
    {
        // All three must be present for the delegated conversion, and the computed binary-as-bit
        // flag is forwarded to it.
        if (sourceLeft is not null && sourceRight is not null && ewiProcessor is not null)
        {
            return TSqlBinaryBitwiseOperand.ConvertOperation(
                sourceLeft,
                sourceRight,
                left,
                right,
                functionName,
                ctx,
                ewiProcessor,
                binaryValuesAsBit);
        }

        return Sql.FunctionExpr(
            TSql.SingleNameExpr(Sql.Ident(functionName)),
            Sql.ArgumentList(
                Sql.Argument(left),
                Sql.Argument(right)));
    }

    /// <summary>
    /// The classifier receives both resolvers as callbacks bound to ctx, so each leaf is typed
    /// against the current symbol context.
    /// </summary>
    public static bool IsBitOperand(SqlExpr source, TSqlToSnowContext ctx)
        => TSqlBitwiseOperandClassifier.Classify(
            source,
            ctx.ItemInstance,
            leaf => TSqlBitwiseOperandClassifier.ResolveLeaf(leaf, ctx),
            leaf => TSqlBitwiseOperandClassifier.ResolveBinaryLeaf(leaf, ctx));
}
