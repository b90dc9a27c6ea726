/*
 * Splits a two-argument CONVERT call into a target type token and a value expression.
 * TryReadTypeToken and ReadValue both start with ReadArguments, which checks the function name and
 * argument count. They then unwrap one argument with ReadArgumentExpr. The type argument may be a
 * bare name, a Pg cast or a name applied to arguments, and any numeric widths are collected into
 * the token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.SymbolTable;

public static class RSConvertCall
{
    public const string FunctionName = "CONVERT";

    private const int TypeAndValueArgumentCount = 2;
    private const int TypeArgumentIndex = 0;
    private const int ValueArgumentIndex = 1;

    public static bool TryReadTypeToken(SqlFunctionExpr node, [NotNullWhen(true)] out RSConvertTypeToken? token)
    {
        token = null;

        var arguments = ReadArguments(node);
        // Index 0 cannot go out of range, because ReadArguments returns a list only when it holds
        // exactly two entries.
        var typeArgumentExpr = arguments is null ? null : ReadArgumentExpr(arguments[TypeArgumentIndex]);
        if (typeArgumentExpr is null)
            return false;

        var widths = new List<int>();
        // A failed width makes a guard false, so the arm falls through to null. A call-shaped type
        // named decimal with literal arguments 10 and 2 gives spelling decimal and widths [10, 2],
        // while a non-literal argument gives no token.
        var spelling = typeArgumentExpr switch
        {
            SqlSingleNameExpr singleName => singleName.Name.Text,
            PgFunctionCast cast when TryReadWidth(cast.Expr, widths) => cast.Type.GetTypeName(),
            SqlFunctionExpr { Name: SqlSingleNameExpr functionName } modifier when TryReadWidths(modifier.ArgumentList, widths) => functionName.Name.Text,
            _ => null,
        };

        if (string.IsNullOrEmpty(spelling))
            return false;

        token = new RSConvertTypeToken(spelling, widths);
        return true;
    }

    public static SqlExpr? ReadValue(SqlFunctionExpr node)
    {
        var arguments = ReadArguments(node);
        return arguments is null ? null : ReadArgumentExpr(arguments[ValueArgumentIndex]);
    }

    private static SqlExpr? ReadArgumentExpr(SqlArgumentBase argument) => argument switch
    {
        SqlArgument positional => positional.Expr,
        SqlNamedArgument named => named.Expr,
        SqlCompositeArgument composite => ReadArgumentExpr(composite.Argument.Value),
        _ => null,
    };

    private static Sequence<SqlArgumentBase, SqlComma>? ReadArguments(SqlFunctionExpr node)
    {
        // A null node, a qualified name or any other function name returns null, and the name
        // match ignores case.
        if (node?.Name is not SqlSingleNameExpr { Name.Text: var functionName }
            || !string.Equals(functionName, FunctionName, StringComparison.OrdinalIgnoreCase))
            return null;

        return node.ArgumentList?.Arguments is { Count: TypeAndValueArgumentCount } arguments
            ? arguments
            : null;
    }

    private static bool TryReadWidths(AnsiSql.AST.SqlArgumentList? argumentList, List<int> widths)
    {
        if (argumentList?.Arguments is not { } arguments)
            return false;

        // An empty argument list succeeds with no widths. The first bad argument stops the loop,
        // and earlier widths are then discarded because no token is built.
        foreach (var argument in arguments)
        {
            if (!TryReadWidth(ReadArgumentExpr(argument), widths))
                return false;
        }

        return true;
    }

    private static bool TryReadWidth(SqlExpr? expr, List<int> widths)
    {
        if (expr is SqlSignedNumericLiteral { Sign.HasValue: true })
            return false;

        // NumberStyles.None accepts only plain digits, so 10.5 or 1,000 fail, and zero is rejected
        // too. Accepted widths are appended in argument order.
        if (expr is not SqlLiteralExpr literal
            || !int.TryParse(literal.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var width)
            || width <= 0)
            return false;

        widths.Add(width);
        return true;
    }
}
