#nullable enable

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// A function consuming the trailing window of a column's own text: the constant width it keeps becomes the column's string layout.
[Export(typeof(ISliceIdiomMiner))]
public sealed class TailSliceMiner : ISliceIdiomMiner
{
    public SliceIdiom Idiom => SliceIdiom.Tail;

    public (IColumnSymbol Column, TestbedStringLayout Layout)? Extract(SqlFunctionExpr node, SliceFunction descriptor, SqlExpr[] arguments, PreConversionAssessmentContext ctx)
    {
        if (StringSliceDetection.SliceColumn(StringSliceDetection.ArgumentAt(arguments, descriptor.ColumnArgument), ctx.SymbolResolver) is not { } column)
        {
            return null;
        }

        // The tail width is recorded as the layout's minimum length; a missing or non-positive width
        // yields no layout.
        return StringSliceDetection.PositiveConstantInt(StringSliceDetection.ArgumentAt(arguments, descriptor.WidthArgument)) is { } offset
            ? (column, new TestbedStringLayout(MinLength: offset))
            : null;
    }
}
