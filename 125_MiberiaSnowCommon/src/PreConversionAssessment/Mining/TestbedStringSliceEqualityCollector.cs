using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Collects the equality witness of a string slice: `slice(column-bearing-expression, ...) = literal`.
///
/// The branch a comparison narrows its column to is the one the slice's own idiom provides —
/// a leading slice equal to a literal gives a prefix, a trailing slice a suffix, and a middle
/// window a value at the window's offset.
///
/// Only a literal is mined here: a slice compared with another expression (a column, a
/// subquery) has branches that depend on the data being compared. Equalities inside a SET
/// clause are assignments and are skipped.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedStringSliceEqualityCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService,
    IColumnOriginResolver originResolver)
    : StringSliceCollectorBase<SqlComparisonOperation>(store, migrationDataService, originResolver)
{
    protected override void Visit(SqlComparisonOperation node, PreConversionAssessmentContext ctx)
    {
        // Only `=` narrows a slice to a literal; other comparisons leave the branch open.
        if (!ctx.IsMineableObjectScope || node is not SqlEql || ctx.InsideSetClause)
        {
            return;
        }

        // Both orders are tried so `'x' = slice(col)` and `slice(col) = 'x'` are mined alike; at
        // most one can succeed since only one side can be a literal.
        TryEmit(node.Left, node.Right, ctx);
        TryEmit(node.Right, node.Left, ctx);
    }

    private void TryEmit(SqlExpr functionSide, SqlExpr literalSide, PreConversionAssessmentContext ctx)
    {
        if (functionSide.GetExpr() is not SqlFunctionExpr function
            || !ctx.Mappings.SliceFunctions.TryGetValue(function.GetNodeName(), out var descriptor))
        {
            return;
        }

        if (literalSide.GetExpr() is not ISqlLiteral)
        {
            return;
        }

        var arguments = StringSliceDetection.Arguments(function);
        if (arguments.Length > descriptor.MaxArity
            || StringSliceDetection.SliceColumn(
                    StringSliceDetection.ArgumentAt(arguments, descriptor.ColumnArgument),
                    ctx.SymbolResolver)
                is not { } column)
        {
            return;
        }

        // The literal is rendered as text so it can be compared with the column's string value
        // directly.
        var value = MiningResolution.RenderValue(literalSide, ctx);
        if (LayoutProvenBy(descriptor, arguments, value) is { } layout)
        {
            AddStringLayout(ctx, column, layout);
        }
    }

    /// <summary>The branch the comparison narrows the column to; null for any other idiom.</summary>
    private static TestbedStringLayout? LayoutProvenBy(SliceFunction descriptor, SqlExpr[] arguments, string value)
    {
        switch (descriptor.Idiom)
        {
            case SliceIdiom.Head:
                return new TestbedStringLayout(Prefixes: [value]);

            case SliceIdiom.Tail:
                return new TestbedStringLayout(Suffixes: [value]);

            case SliceIdiom.Middle:
                return MiddleValueLayout(descriptor, arguments, value);

            default:
                return null;
        }
    }

    /// <summary>The window's offset, read from the position argument. An empty value, or one
    /// longer than a constant window width, can never be matched and proves nothing.</summary>
    private static TestbedStringLayout? MiddleValueLayout(SliceFunction descriptor, SqlExpr[] arguments, string value)
    {
        // For example, a width of 3 with the value "ABCD" overflows and proves nothing; a width
        // that is not a positive constant is never treated as overflowing.
        var overflowsWindow = StringSliceDetection.PositiveConstantInt(
                              StringSliceDetection.ArgumentAt(arguments, descriptor.WidthArgument))
                          is { } width
                      && width < value.Length;
        // A position that is not a positive constant leaves the offset unknown, so no middle value
        // is recorded.
        return value.Length > 0 && !overflowsWindow
                                && StringSliceDetection.PositiveConstantInt(
                                        StringSliceDetection.ArgumentAt(arguments, descriptor.PositionArgument))
                                    is { } index
            ? new TestbedStringLayout(MiddleValues: [new TestbedMiddleValue(index, value)])
            : null;
    }
}
