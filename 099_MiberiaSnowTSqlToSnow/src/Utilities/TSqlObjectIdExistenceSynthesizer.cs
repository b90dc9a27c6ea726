/*
 * Builds Snowflake SQL text that checks INFORMATION_SCHEMA views for an object and parses it into
 * a SqlExpr, returning null when the text does not parse. Callers pass the schema and name
 * expressions as SQL text, and they are spliced in verbatim. Build ORs one EXISTS per catalog
 * inside CASE WHEN … THEN 1 END. BuildExists emits a single EXISTS, and the catalog-row builders
 * emit a condition on caller-named columns. BuildSchemaMembership builds its tree directly from a
 * copied SELECT.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Builds INFORMATION_SCHEMA existence predicates for converted OBJECT_ID checks.
/// </summary>
public static class TSqlObjectIdExistenceSynthesizer
{
    /// <summary>
    /// Upper-cased because every generated comparison is against UPPER(column).
    /// </summary>
    public const string CurrentSchemaExpression = "UPPER(CURRENT_SCHEMA())";
    /// <summary>
    /// Reads the first entry of CURRENT_SCHEMAS() as JSON, takes the text after the first dot (the
    /// schema half of a database.schema path) and upper-cases it.
    /// </summary>
    public const string SessionSchemaExpression = "UPPER(SPLIT_PART(TO_VARCHAR(GET_PATH(PARSE_JSON(CURRENT_SCHEMAS()), '[0]')), '.', 2))";
    private const string InformationSchema = "INFORMATION_SCHEMA";
    /// <summary>
    /// The database qualifier is appended unquoted before ".INFORMATION_SCHEMA", so only names like
    /// Sales_2 pass; "my-db" or "a.b" make Build return null.
    /// </summary>
    private static readonly Regex SimpleIdentifier = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Builds CASE WHEN EXISTS(...) OR EXISTS(...) THEN 1 END, optionally
    /// guarded by an answerable guard; null when there are no catalogs, the
    /// database qualifier is not a simple identifier, or parsing fails.
    /// </summary>
    public static SqlExpr? Build(
        IReadOnlyList<TSqlObjectIdCatalog> catalogs,
        string schemaExpression,
        string nameExpression,
        string? answerableGuard = null,
        string database = "")
    {
        // With no catalogs the text would be "CASE WHEN  THEN 1 END", so null is returned instead.
        if (catalogs.Count == 0 || !IsQualifierOrEmpty(database))
        {
            return null;
        }
        var text = new System.Text.StringBuilder("CASE WHEN ");
        if (!string.IsNullOrWhiteSpace(answerableGuard))
        {
            // The parenthesis opened here makes the guard apply to the whole disjunction, as in G
            // AND (E1 OR E2).
            text.Append(answerableGuard).Append(" AND (");
        }
        for (var i = 0; i < catalogs.Count; i++)
        {
            if (i > 0)
            {
                text.Append(" OR ");
            }
            AppendExists(text, catalogs[i], schemaExpression, nameExpression, database);
        }
        if (!string.IsNullOrWhiteSpace(answerableGuard))
        {
            text.Append(')');
        }
        // There is no ELSE branch, so the result is 1 when a match exists and NULL otherwise.
        text.Append(" THEN 1 END");
        return TryParse(text);
    }

    /// <summary>
    /// Builds the bare catalog existence test (without CASE/THEN), used as a
    /// per-row filter inside a schema-membership subquery.
    /// </summary>
    public static SqlExpr? BuildExists(
        TSqlObjectIdCatalog catalog,
        string schemaExpression,
        string nameExpression)
    {
        var text = new System.Text.StringBuilder();
        // An empty database leaves INFORMATION_SCHEMA unqualified, so the current database is
        // searched.
        AppendExists(text, catalog, schemaExpression, nameExpression, string.Empty);
        return TryParse(text);
    }

    /// <summary>
    /// The same catalog match as a parenthesized condition on catalog row
    /// columns, prefixed by the answerable guard.
    /// </summary>
    public static SqlExpr? BuildCatalogRowMatch(
        string schemaColumn,
        string nameColumn,
        string schemaExpression,
        string nameExpression,
        string answerableGuard)
        => TryParse(CatalogRowMatch(
            schemaColumn,
            nameColumn,
            $" AND {"UPPER"}({schemaColumn}) = {schemaExpression}",
            nameExpression,
            answerableGuard));

    /// <summary>
    /// Passing an empty expected part drops the schema comparison. For example, guard G, name
    /// column N and name x give "(G AND UPPER(N) = x AND UPPER(S) &lt;&gt; 'INFORMATION_SCHEMA')".
    /// </summary>
    public static SqlExpr? BuildCatalogRowMatchOfAnySchema(
        string schemaColumn,
        string nameColumn,
        string nameExpression,
        string answerableGuard)
        => TryParse(CatalogRowMatch(
            schemaColumn,
            nameColumn,
            expected: string.Empty,
            nameExpression,
            answerableGuard));

    /// <summary>
    /// Builds COALESCE(ARRAY_CONTAINS(TO_VARIANT(schemaExpr), (query with its
    /// select list replaced by ARRAY_AGG(UPPER(schemaColumn)))), FALSE);
    /// null on any parse failure.
    /// </summary>
    public static SqlExpr? BuildSchemaMembership(
        string schemaExpression,
        string schemaColumn,
        SqlSelect query,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        // Both fragments are parsed up front, and if either fails the whole result is null.
        var schemaVariant = TryParse("TO_VARIANT(" + schemaExpression + ")");
        var schemaSet = TryParse($"{"ARRAY_AGG"}({"UPPER"}({schemaColumn}))");
        if (schemaVariant == null || schemaSet == null)
        {
            return null;
        }
        // Replaces the select list with the single ARRAY_AGG, so the subquery yields one array of
        // upper-cased schema names.
        var body = query.SelectBody.Copy(
            null,
            new List<SqlExpr> { schemaSet },
            null,
            trackerTokenSource);
        // ORDER BY, OFFSET and FETCH FIRST are cleared in the copy, so only the aggregated array
        // row remains.
        var subQuery = Sql.SubQuery(
            query.Copy(
                selectBody: body,
                orderBy: null,
                resultOffset: null,
                fetchFirstClause: null,
                trackerTokenSource: trackerTokenSource),
            lpar: true,
            rpar: true,
            comments: null);
        // Snowflake's ARRAY_CONTAINS takes a VARIANT as its first argument, which is why the
        // schema was wrapped in TO_VARIANT.
        var contains = Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONTAINS"),
            Sql.ArgumentList(
                new List<SqlArgumentBase>
                {
                    Sql.Argument(schemaVariant),
                    Sql.Argument(subQuery),
                }));
        // A NULL from ARRAY_CONTAINS becomes FALSE, so the membership test is never NULL.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("COALESCE"),
            Sql.ArgumentList(
                new List<SqlArgumentBase>
                {
                    Sql.Argument(contains),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(LiteralValue.False))),
                }));
    }

    /// <summary>
    /// Doubles embedded quotes, so O'Brien becomes 'O''Brien'.
    /// </summary>
    public static string QuoteLiteral(string value) => "'" + value.Replace("'", "''") + "'";

    /// <summary>
    /// The guard is concatenated directly in front of the optional schema clause, and rows in the
    /// INFORMATION_SCHEMA schema itself are always excluded.
    /// </summary>
    private static string CatalogRowMatch(
        string schemaColumn,
        string nameColumn,
        string expected,
        string nameExpression,
        string answerableGuard)
        => $"({answerableGuard}{expected} AND {"UPPER"}({nameColumn}) = {nameExpression}"
            + $" AND {"UPPER"}({schemaColumn}) <> {QuoteLiteral(TSqlObjectIdExistenceSynthesizer.InformationSchema)})";

    private static SqlExpr? TryParse(StringBuilder text) => TryParse(text.ToString());

    /// <summary>
    /// Any exception from the parser is turned into null, which is how every public builder signals
    /// text that cannot be converted.
    /// </summary>
    private static SqlExpr? TryParse(string text)
    {
        try
        {
            return new Miberia.AnsiSql.Parser.SqlParser().ParseExpr(text);
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static bool IsQualifierOrEmpty(string database)
        => database.Length == 0 || SimpleIdentifier.IsMatch(database);

    /// <summary>
    /// EXISTS(SELECT 1 FROM [db.]INFORMATION_SCHEMA.{view} WHERE UPPER(schema col) =
    /// schema AND UPPER(name col) = name AND (optional class column = class))
    /// </summary>
    private static void AppendExists(
        StringBuilder text,
        TSqlObjectIdCatalog catalog,
        string schemaExpression,
        string nameExpression,
        string database)
    {
        text.Append("EXISTS (SELECT 1 FROM ");
        if (database.Length > 0)
        {
            text.Append(database).Append('.');
        }
        // For a view TABLES with columns TABLE_SCHEMA and TABLE_NAME this gives
        // "INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_SCHEMA) = s AND UPPER(TABLE_NAME) = n".
        text.Append(InformationSchema).Append('.').Append(catalog.View)
            .Append(" WHERE ").Append("UPPER").Append('(').Append(catalog.SchemaColumn)
            .Append(") = ").Append(schemaExpression)
            .Append(" AND ").Append("UPPER").Append('(').Append(catalog.NameColumn)
            .Append(") = ").Append(nameExpression);
        // The class filter is added only when both the column and the value are set, and the value
        // is emitted as a quoted literal.
        if (catalog.ClassColumn != null && catalog.ClassValue != null)
        {
            text.Append(" AND ").Append(catalog.ClassColumn).Append(" = ")
                .Append(QuoteLiteral(catalog.ClassValue));
        }
        text.Append(')');
    }
}
