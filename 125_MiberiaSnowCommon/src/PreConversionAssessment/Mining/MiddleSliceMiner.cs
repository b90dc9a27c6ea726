/*
 * Turns a slice call into a column and a fixed-position layout. The column argument must resolve
 * to a column, and the position and width arguments must both be positive constants; otherwise the
 * result is null. The layout records only the slice's last position, and its other fields are
 * null.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Extracts a value carved from the middle of a column's literal by a constant-offset
/// substring function, as a fixed-position layout that extends to the slice's last position.
/// </summary>
[Export(typeof(ISliceIdiomMiner))]
public sealed class MiddleSliceMiner : ISliceIdiomMiner
{
    public SliceIdiom Idiom => SliceIdiom.Middle;

    public (IColumnSymbol Column, TestbedStringLayout Layout)? Extract(
        SqlFunctionExpr node, SliceFunction descriptor, SqlExpr[] arguments, PreConversionAssessmentContext ctx)
    {
        IColumnSymbol? column = StringSliceDetection.SliceColumn(
            StringSliceDetection.ArgumentAt(arguments, descriptor.ColumnArgument), ctx.SymbolResolver);
        if (column is null)
        {
            return null;
        }

        int? position = StringSliceDetection.PositiveConstantInt(
            StringSliceDetection.ArgumentAt(arguments, descriptor.PositionArgument));
        int? width = StringSliceDetection.PositiveConstantInt(
            StringSliceDetection.ArgumentAt(arguments, descriptor.WidthArgument));
        if (position is int firstPosition && width is int occupied)
        {
            // The end is inclusive; for example, position 4 with width 3 covers positions 4, 5 and
            // 6, giving 6.
            int lastPosition = firstPosition + occupied - 1;
            return (column, new TestbedStringLayout(lastPosition, null, null, null, null, null));
        }
        return null;
    }
}
