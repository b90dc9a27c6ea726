/*
 * Rewrites an INSERT ... VALUES list into an INSERT fed by a query when its rows hold expressions
 * that the VALUES form cannot carry over. A caller first uses AreValuesParenthesized and
 * IsUnsupportedExpression to decide whether to convert. TranslateValuesClause then builds the
 * query, and it should only run once every row is known to be parenthesized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.BQToSnow.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export(typeof(IBQConvertValuesClauseToSubQuery))]
public class BQConvertValuesClauseToSubQuery : IBQConvertValuesClauseToSubQuery
{
    /// <summary>
    /// Function names are matched case-insensitively, so from_hex(...) counts the same as
    /// FROM_HEX(...).
    /// </summary>
    private readonly HashSet<string> UnsupportedFunctions = new(StringComparer.OrdinalIgnoreCase) { "FROM_HEX", "FROM_BASE64" };
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    public bool AreValuesParenthesized(SqlInsertValuesConstructor valuesConstructor)
    {
        // An empty row list counts as not parenthesized, so no conversion is attempted on it.
        if (valuesConstructor.TableValueConstructor.Count <= 0)
        {
            return false;
        }

        return valuesConstructor.TableValueConstructor.All(valuesList =>
        {
            return valuesList is SqlParenthesizedExpr;
        });
    }

    public SqlInsertValuesSubQuery TranslateValuesClause(SqlInsertValuesConstructor node)
    {
        var tableValueConstructor = node.TableValueConstructor;
        // The first row becomes the leading SELECT, and its parenthesized expressions become the
        // select list.
        var firstSelect = Sql.Select(
            Sf.SelectBody(null, (tableValueConstructor.First as SqlParenthesizedExpr)?.Expr, null));
        var unionParts = new List<ISqlQuery>();

        // A single row needs no set operation.
        if (tableValueConstructor.Count == 1)
        {
            return Sql.InsertValuesSubQuery(firstSelect, node.ColumnList.Value);
        }

        // Each later row is cast to SqlParenthesizedExpr, which throws for any other row kind. For
        // example, three rows give SELECT row1 UNION ALL SELECT row2 UNION ALL SELECT row3, and
        // duplicate rows are kept.
        foreach (SqlParenthesizedExpr tableValue in tableValueConstructor.Skip(1))
        {
            var select = Sql.Select(Sf.SelectBody(null, tableValue.Expr, null));
            var unionSetQuery = Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), select);
            unionParts.Add(unionSetQuery);
        }

        var unionQuery = Sql.SetOperation(firstSelect, unionParts);
        return Sql.InsertValuesSubQuery(unionQuery, node.ColumnList.Value);
    }

    public bool IsUnsupportedExpression(SqlExpr expr)
    {
        switch (expr) {
            case BQLiteralDataTypeExpression literalExpr when IsJsonLiteral(literalExpr):
            case BQBytesLiteralExpr:
            case SqlStructLiteralExpr:
            case BQRawBytesLiteralExpr:
                return true;
            case SqlFunctionExpr function when UnsupportedFunctions.Contains(function.GetNodeName()):
            // Plain literals written with a b' or B' prefix are also treated as byte literals.
            case SqlLiteralExpr literal when IsByteLiteral(literal):
                return true;
            default:
                return false;
        }
    }

    private static bool IsJsonLiteral(BQLiteralDataTypeExpression expr) =>
        expr.DataType.GetTypeName().Equals("JSON", StringComparison.OrdinalIgnoreCase);

    private static bool IsByteLiteral(SqlLiteralExpr expr) =>
        expr.Literal.Text.StartsWith("b'", StringComparison.OrdinalIgnoreCase);
}
