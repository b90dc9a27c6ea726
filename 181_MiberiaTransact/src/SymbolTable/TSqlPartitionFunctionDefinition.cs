/*
 * Turns a parsed CREATE PARTITION FUNCTION node into a normalized description: parameter kind,
 * RANGE LEFT or RIGHT, sorted boundary strings, and whether one NULL boundary was given. Read
 * classifies the parameter type, separates NULL literals from the other boundaries, and hands the
 * rest to the integer or date reader. A parameter type other than int, bigint or date, any
 * boundary that cannot be parsed, a duplicate, or more than one NULL gives the Unsupported kind
 * with no boundaries.
 */
using System.Collections.Immutable;
using System.Globalization;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

public enum TSqlPartitionFunctionParameterKind
{
    Unsupported,
    Integer,
    Date
}

public sealed record TSqlPartitionFunctionDefinition(
    TSqlPartitionFunctionParameterKind ParameterKind,
    bool IsRangeRight,
    ImmutableList<string> Boundaries,
    bool HasNullBoundary)
{
    private const string IsoDateFormat = "yyyy-MM-dd";
    private static readonly string[] DateBoundaryFormats = [IsoDateFormat, "yyyyMMdd"];

    public static TSqlPartitionFunctionDefinition Read(TSqlCreatePartitionFunction node)
    {
        // RANGE LEFT is assumed when LeftRight is absent; only an explicit RIGHT keyword sets the
        // flag.
        var isRangeRight = node.LeftRight.HasValue
            && node.LeftRight.Value!.Kind == Miberia.AnsiSql.AST.Keyword.Right;
        var kind = GetParameterKind(node.ParameterType);
        var boundaryValues = node.BoundaryValues.ToList();
        // NULL boundaries are counted apart from the others: one becomes HasNullBoundary, two or
        // more make the function unsupported.
        var nullBoundaryCount = boundaryValues.Count(IsNullLiteral);
        var explicitBoundaryValues = boundaryValues
            .Where(value => !IsNullLiteral(value));
        var boundaries = nullBoundaryCount > 1
            ? null
            : kind switch
            {
                TSqlPartitionFunctionParameterKind.Integer => ReadIntegerBoundaries(explicitBoundaryValues),
                TSqlPartitionFunctionParameterKind.Date => ReadDateBoundaries(explicitBoundaryValues),
                _ => null
            };

        // Unsupported results keep isRangeRight but carry an empty boundary list and a false NULL
        // flag.
        return boundaries is null
            ? new TSqlPartitionFunctionDefinition(TSqlPartitionFunctionParameterKind.Unsupported, isRangeRight, [], false)
            : new TSqlPartitionFunctionDefinition(kind, isRangeRight, boundaries, nullBoundaryCount == 1);
    }

    private static bool IsNullLiteral(SqlExpr value)
    {
        return value is SqlLiteralExpr { Literal.Kind: Miberia.AnsiSql.AST.LiteralKind.Null };
    }

    private static TSqlPartitionFunctionParameterKind GetParameterKind(SqlDataType parameterType)
    {
        return parameterType switch
        {
            SqlSimpleDataType { Value: SqlType.Int or SqlType.Bigint } =>
                TSqlPartitionFunctionParameterKind.Integer,
            SqlDateTimeType { DateTime.Value: SqlType.Date } =>
                TSqlPartitionFunctionParameterKind.Date,
            _ => TSqlPartitionFunctionParameterKind.Unsupported
        };
    }

    private static ImmutableList<string>? ReadIntegerBoundaries(IEnumerable<SqlExpr> values)
    {
        var boundaries = new List<int>();
        foreach (var value in values)
        {
            if (!TryReadInteger(value, out var boundary))
            {
                return null;
            }
            boundaries.Add(boundary);
        }
        // Duplicates reject the whole list; for 10, 20, 10 there are 2 distinct values out of 3.
        if (boundaries.Distinct().Count() != boundaries.Count)
        {
            return null;
        }
        // Sorting happens on the numbers before conversion to strings, so 100, -5, 20 yields "-5",
        // "20", "100" rather than text order.
        return boundaries
            .Order()
            .Select(boundary => boundary.ToString(CultureInfo.InvariantCulture))
            .ToImmutableList();
    }

    private static ImmutableList<string>? ReadDateBoundaries(IEnumerable<SqlExpr> values)
    {
        var boundaries = new List<DateOnly>();
        foreach (var value in values)
        {
            if (value is not SqlLiteralExpr { Literal: var literal } || literal is null)
            {
                return null;
            }

            var text = literal.Text;
            // Only single-quoted string literals are accepted; the quotes are stripped before
            // parsing.
            if (text is not { Length: >= 2 } || text[0] != '\'' || text[^1] != '\'')
            {
                return null;
            }
            var contents = text[1..^1];
            // Both the dashed and the compact form are accepted and re-emitted in the dashed form.
            // Duplicates are checked after parsing, so the same day written both ways counts as a
            // duplicate.
            if (!DateOnly.TryParseExact(
                contents,
                DateBoundaryFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var boundary))
            {
                return null;
            }
            boundaries.Add(boundary);
        }
        if (boundaries.Distinct().Count() != boundaries.Count)
        {
            return null;
        }
        return boundaries
            .Order()
            .Select(boundary => boundary.ToString(IsoDateFormat, CultureInfo.InvariantCulture))
            .ToImmutableList();
    }

    private static bool TryReadInteger(SqlExpr value, out int boundary)
    {
        switch (value)
        {
        case SqlLiteralExpr { Literal: var literal } when literal is not null:
            // NumberStyles.None rejects signs, whitespace and separators, so only plain digits
            // within int range pass; bigint values beyond int range fail.
            return int.TryParse(literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out boundary);
        // A negative boundary arrives as a negation around a literal. The digits are checked as
        // ASCII, then parsed with the minus prefixed, so -2147483648 succeeds even though
        // 2147483648 alone would overflow.
        case SqlNegate { Expr: SqlLiteralExpr { Literal: var literal } } when literal is not null:
            var digits = literal.Text;
            if (digits.All(char.IsAsciiDigit))
            {
                return int.TryParse(
                    "-" + digits,
                    NumberStyles.AllowLeadingSign,
                    CultureInfo.InvariantCulture,
                    out boundary);
            }
            break;
        }

        // Any other expression shape fails and leaves boundary at zero.
        boundary = 0;
        return false;
    }
}
