/*
 * Builds three SQL predicates that must all hold for an INFORMATION_SCHEMA.TABLES row to match a
 * one-, two- or three-part object name given as an expression. The name is stripped of delimiters
 * and trailing spaces once and then split on dots with SPLIT_PART. Schema and table are compared
 * upper-cased, and a leading database part must name the current database.
 */
using System.Collections.Generic;
using CoreAst = Miberia.AnsiSql.AST;
using CommonAst = Zenletia.Common.AST;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Builds the catalog-side name match added when OBJECT_ID argument is redirected.
/// </summary>
public static class TSqlTableMetricsObjectNameMatch
{
    /// <summary>
    /// Negative parts count from the end in SPLIT_PART, so -1 picks the table and -2 the schema
    /// however many qualifiers precede them.
    /// </summary>
    const int TableNamePart = -1;
    const int SchemaNamePart = -2;
    const int FirstNamePart = 1;
    const int DatabasePartPresentAt = 3;

    static CoreAst.SqlEmit Sql => CoreAst.SqlEmit.Instance;

    /// <summary>
    /// Three predicates that must hold together on an INFORMATION_SCHEMA.TABLES row.
    /// </summary>
    public static List<CoreAst.SqlExpr> Predicates(CoreAst.SqlExpr name)
    {
        var trimmedName = TSqlFunctionCallBuilder.Call(
            "RTRIM",
            TSqlFunctionCallBuilder.Call(
                "TRANSLATE",
                name,
                StringLiteral(TSqlTableMetricsCatalog.IdentifierDelimiters),
                StringLiteral(string.Empty)));
        // A missing schema part comes back from SPLIT_PART as an empty string, which NULLIF turns
        // into NULL so that COALESCE substitutes DBO; for orders the schema is DBO, and for
        // sales.orders it is sales.
        var schemaName = TSqlFunctionCallBuilder.Call(
            "COALESCE",
            TSqlFunctionCallBuilder.Call(
                "NULLIF",
                NamePart(trimmedName, SchemaNamePart),
                StringLiteral(string.Empty)),
            StringLiteral(TSqlTableMetricsCatalog.DefaultSchemaName));
        return new List<CoreAst.SqlExpr>(DatabasePartPresentAt)
        {
            UpperCaseEquality(TSqlTableMetricsCatalog.TableSchemaColumn, schemaName),
            UpperCaseEquality(
                TSqlTableMetricsCatalog.TableNameColumn,
                NamePart(trimmedName, TableNamePart)),
            NamesCurrentDatabase(trimmedName),
        };
    }

    static CoreAst.SqlExpr NamesCurrentDatabase(CoreAst.SqlExpr trimmedName)
    {
        // Part 3 is empty when the name has fewer than three parts, meaning no database was given;
        // for mydb.sales.orders it is orders, and part 1, mydb, must then equal CURRENT_DATABASE()
        // ignoring case.
        var namesNoDatabase = Sql.Eql(
            NamePart(trimmedName, DatabasePartPresentAt),
            StringLiteral(string.Empty));
        var namesThisDatabase = Sql.Eql(
            TSqlFunctionCallBuilder.Call(
                "UPPER",
                NamePart(trimmedName, FirstNamePart)),
            TSqlFunctionCallBuilder.Call(
                "UPPER",
                TSqlFunctionCallBuilder.Call("CURRENT_DATABASE")));
        // The parentheses keep the OR together when this predicate is combined with the other two
        // by AND.
        return Sql.ParenthesizedExpr(
            (CommonAst.Sequence<CoreAst.SqlExpr, CoreAst.SqlComma>)new List<CoreAst.SqlExpr>
            {
                Sql.Or(namesNoDatabase, namesThisDatabase),
            });
    }

    static CoreAst.SqlExpr UpperCaseEquality(string targetColumn, CoreAst.SqlExpr value)
    {
        return Sql.Eql(
            TSqlFunctionCallBuilder.Call(
                "UPPER",
                Sql.SingleNameExpr(targetColumn)),
            TSqlFunctionCallBuilder.Call(
                "UPPER",
                value));
    }

    static CoreAst.SqlExpr NamePart(CoreAst.SqlExpr name, int part)
    {
        return TSqlFunctionCallBuilder.Call(
            "SPLIT_PART",
            name,
            StringLiteral(TSqlTableMetricsCatalog.NamePartSeparator),
            Sql.LiteralExpr(Sql.Literal(part)));
    }

    static CoreAst.SqlExpr StringLiteral(string value)
    {
        return Sql.LiteralExpr(Sql.Literal(value));
    }
}
