/*
 * Checks whether an XPath literal is made only of slash-separated element names and turns such a
 * path into a chain of XMLGET calls. Replacers call TryGetSegments from IsApplicable to check the
 * path. They then call GetSegments from NewNode, which assumes that check already passed.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Text.RegularExpressions;

namespace Miberia.Snow.OraToSnow.Functions;

internal static class OraXmlPlainElementPath
{
    private static readonly Regex PlainPath = new("^/[A-Za-z_][A-Za-z0-9_]*(/[A-Za-z_][A-Za-z0-9_]*)*$", RegexOptions.Compiled);

    internal static bool TryGetSegments(SqlArgumentBase argument, out string[] segments)
    {
        segments = Array.Empty<string>();
        if (argument is not SqlArgument { Expr: SqlLiteralExpr literalExpr })
        {
            return false;
        }

        string literal = LiteralEmitterUtils.RemoveQuotes(literalExpr.Literal.Text);
        if (!PlainPath.IsMatch(literal))
        {
            return false;
        }

        // The leading slash yields an empty first piece, which is dropped, so "/ROOT/ITEM" gives
        // ["ROOT", "ITEM"].
        segments = literal.Split('/', StringSplitOptions.RemoveEmptyEntries);
        return true;
    }

    internal static string[] GetSegments(SqlArgumentBase argument)
    {
        // The regex is not run again here, so only paths already accepted by TryGetSegments should
        // reach this call.
        if (argument is not SqlArgument { Expr: SqlLiteralExpr literalExpr })
        {
            throw new InvalidOperationException("A validated XML path must be a regular literal argument.");
        }

        return LiteralEmitterUtils.RemoveQuotes(literalExpr.Literal.Text).Split('/', StringSplitOptions.RemoveEmptyEntries);
    }

    internal static SqlExpr BuildXmlGetChain(SqlExpr receiver, string[] segments)
    {
        SqlExpr expr = receiver;
        // Index 0 is skipped, so the first segment adds no call. "/ROOT/ITEM/NAME" gives
        // XMLGET(XMLGET(receiver, 'ITEM'), 'NAME'), and "/ROOT" returns the receiver unchanged.
        for (int index = 1; index < segments.Length; index++)
        {
            expr = OraXmlFunctionCallBuilder.Call("XMLGET", [expr, SqlEmit.Instance.LiteralExpr(segments[index])]);
        }

        return expr;
    }
}
