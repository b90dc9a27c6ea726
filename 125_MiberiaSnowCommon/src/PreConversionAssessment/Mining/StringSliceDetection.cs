/*
 * Static helpers that read slice-function calls: the sliced column, constant widths, arguments
 * picked by an optional index, and the value domain of a column type. HeadOverTailSegment combines
 * them to recognise a head slice applied to a tail slice of a column, returning the column, the
 * tail width as offset and the head width as length.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// The syntactic pieces the string-slice family is recognised from, shared by the per-family and idiom-level miners.
internal static class StringSliceDetection
{
    public static IColumnSymbol? SliceColumn(SqlExpr? argument, IAnsiSymbolResolver resolver)
        => MiningResolution.ResolveNamedColumnOperand(argument, resolver);

    /// <summary>
    /// Only a literal whose unquoted text parses as an invariant-culture integer of at least 1
    /// gives a value; 0, negatives, non-literals and text that overflows int give null.
    /// </summary>
    public static int? PositiveConstantInt(SqlExpr? argument)
        => argument?.GetExpr() is ISqlLiteral { } literal
           && int.TryParse(literal.GetLiteral(LiteralFormat.Unquoted), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
           && value >= 1
            ? value
            : null;

    /// <summary>
    /// An empty unquoted literal counts as no constant.
    /// </summary>
    public static string? ConstantString(SqlExpr? argument)
        => argument?.GetExpr() is ISqlLiteral literal
            ? literal.GetLiteral(LiteralFormat.Unquoted) is { Length: > 0 } value ? value : null
            : null;

    /// <summary>
    /// A null index, or one outside the array, gives null instead of throwing, so an absent
    /// argument position reads as no argument.
    /// </summary>
    public static SqlExpr? ArgumentAt(SqlExpr[] arguments, int? index)
        => index is { } i && i >= 0 && i < arguments.Length ? arguments[i] : null;

    public static SqlExpr[] Arguments(SqlFunctionExpr function)
        => [.. function.GetArguments().Select(argument => argument.GetExpr())];

    // The value domain of a segment, decided by the column's own type: integer, date, or none.
    public static string? SegmentValueDomain(SqlType? target, ILanguageMappings mappings)
    => target is { } type
            ? mappings.IntegerTypes.Contains(type)
                ? "integer"
                : mappings.DatetimeTypes.Contains(type)
                    ? "date"
                    : null
            : null;

    public static (IColumnSymbol Column, int Offset, int Length)? HeadOverTailSegment(
        SqlExpr candidate,
        IReadOnlyDictionary<string, SliceFunction> sliceFunctions,
        IAnsiSymbolResolver resolver)
    {
        if (candidate.GetExpr() is not SqlFunctionExpr head
            || !sliceFunctions.TryGetValue(head.GetNodeName(), out var headFamily)
            || headFamily.Idiom != SliceIdiom.Head)
        {
            return null;
        }

        var headArguments = Arguments(head);
        // A head call with more arguments than its family allows, or without a positive constant
        // width, is not a segment.
        if (headArguments.Length > headFamily.MaxArity || PositiveConstantInt(ArgumentAt(headArguments, headFamily.WidthArgument)) is not { } length)
        {
            return null;
        }

        if (ArgumentAt(headArguments, headFamily.ColumnArgument)?.GetExpr() is not SqlFunctionExpr tail
            || !sliceFunctions.TryGetValue(tail.GetNodeName(), out var tailFamily)
            || tailFamily.Idiom != SliceIdiom.Tail)
        {
            return null;
        }

        var tailArguments = Arguments(tail);
        // Example: head width 3 over tail width 8 of a column gives offset 8 and length 3; tail
        // width 2 under head width 3 is rejected, since the head would ask for more characters
        // than the tail keeps.
        if (tailArguments.Length > tailFamily.MaxArity
            || SliceColumn(ArgumentAt(tailArguments, tailFamily.ColumnArgument), resolver) is not { } column
            || PositiveConstantInt(ArgumentAt(tailArguments, tailFamily.WidthArgument)) is not { } offset
            || offset < length)
        {
            return null;
        }

        return (column, offset, length);
    }
}
