/*
 * Mines a find call into a string layout for its searched column, which must resolve. The searched
 * literal must be a constant string, and the start position must be absent or a positive integer
 * constant. The layout requires the literal at that position and a minimum length equal to it.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Miner for the <c>FIND</c> idiom: <c>CHARINDEX(literal, [SUBSTRING(]column[, pos)])</c>.
/// Requires the literal at the searched position of the column's value.
/// </summary>
[Export(typeof(ISliceIdiomMiner))]
public sealed class FindSliceMiner : ISliceIdiomMiner
{
    /// <inheritdoc />
    public SliceIdiom Idiom => SliceIdiom.Find;

    /// <inheritdoc />
    public (IColumnSymbol Column, TestbedStringLayout Layout)? Extract(
        SqlFunctionExpr node,
        SliceFunction descriptor,
        SqlExpr[] arguments,
        PreConversionAssessmentContext ctx)
    {
        IColumnSymbol column = StringSliceDetection.SliceColumn(
            StringSliceDetection.ArgumentAt(arguments, descriptor.ColumnArgument),
            ctx.SymbolResolver);
        if (column is null)
        {
            return null;
        }

        string needle = StringSliceDetection.ConstantString(
            StringSliceDetection.ArgumentAt(arguments, descriptor.LiteralArgument));
        if (needle is null)
        {
            return null;
        }

        SqlExpr positionExpr = StringSliceDetection.ArgumentAt(arguments, descriptor.PositionArgument);
        int position;
        if (positionExpr is null)
        {
            position = 1;
        }
        else if (StringSliceDetection.PositiveConstantInt(positionExpr) is { } constantPosition)
        {
            position = constantPosition;
        }
        else
        {
            // A start position that PositiveConstantInt does not resolve abandons the idiom rather
            // than guessing where the literal sits.
            return null;
        }

        // Example: CHARINDEX('AB', col, 5) requires 'AB' at position 5 with MinLength 5, while
        // CHARINDEX('AB', col) uses position 1.
        return (column, new TestbedStringLayout(MinLength: position, RequiredLiterals: new[] { new TestbedRequiredLiteral(needle, position) }));
    }
}
