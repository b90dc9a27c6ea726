using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <c>PARSE_XML</c> emit helpers for the XML implicit-conversion rewrite.
/// <c>TSqlXmlImplicitConversion</c> applies <see cref="ParseXml"/> at assignment emit time;
/// <see cref="TryParseXml"/> emits a <c>CASE WHEN CHECK_XML(guard) IS NOT NULL
/// THEN PARSE_XML(value) ELSE NULL END</c> expression.
/// </summary>
public static class TSqlXmlValueEmit
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SqlExpr ParseXml(SqlExpr expr)
    {
        List<SqlArgumentBase> arguments = new List<SqlArgumentBase> { Sql.Argument(expr) };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("PARSE_XML"),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// The guard and the parsed value are separate expressions, so the check can run on a different
    /// operand from the one that gets parsed.
    /// </summary>
    public static SqlExpr TryParseXml(SqlExpr expr, SqlExpr guardOperand)
    {
        List<SqlArgumentBase> arguments = new List<SqlArgumentBase> { Sql.Argument(guardOperand) };
        SqlFunctionExpr isOid = Sql.FunctionExpr(
            Sql.SingleNameExpr("CHECK_XML"),
            Sql.ArgumentList(arguments));
        // With no case operand, this gives CASE WHEN CHECK_XML(guard) IS NOT NULL THEN
        // PARSE_XML(expr) ELSE NULL END.
        return Sql.CaseExpr(
            null,
            Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(
                    Sql.NullPredicate(isOid, Sql.NullPredicateIsNotNull()),
                    ParseXml(expr)),
                Sql.CaseElse(Sql.LiteralExpr(SqlLiteral.Null))));
    }
}
