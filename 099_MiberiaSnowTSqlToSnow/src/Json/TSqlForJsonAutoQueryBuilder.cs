using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Json;

/// <summary>
/// Builds the Snowflake query that replaces SQL Server's streamed JSON AUTO result.
/// </summary>
/// <remarks>
/// Each JSON attribute is rendered as a compact JSON object member. The members of one row
/// are joined inside braces, the rows are aggregated with LISTAGG inside brackets, and every
/// "/" of the payload is escaped as "\/" with REPLACE, as SQL Server's JSON formatter does.
/// </remarks>
public static class TSqlForJsonAutoQueryBuilder
{
    private const string ArrayOpen = "[";
    private const string ArrayClose = "]";
    private const string ObjectOpen = "{";
    private const string ObjectClose = "}";
    private const string Separator = ",";
    private const string Solidus = "/";
    private const string EscapedSolidus = "\\/";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Builds the opaque one-cell query that supplies the complete JSON payload.
    /// </summary>
    /// <param name="innerQuery">Deterministically ordered rows that feed the aggregate.</param>
    /// <param name="keys">Validated JSON attribute keys in projection order.</param>
    /// <returns>One compact JSON array for non-empty legacy input; logical NULL when empty.</returns>
    public static SqlSelect Build(
        ISqlQuery innerQuery,
        IReadOnlyList<string> keys)
    {
        // A NULL value makes its whole member NULL, which ARRAY_CONSTRUCT_COMPACT drops, just as
        // SQL Server omits NULL properties when INCLUDE_NULL_VALUES is absent.
        var objectMembers = new List<SqlArgumentBase>();

        // Each key pairs with the inner column at the same index, so keys must stay in projection
        // order and match the column count given to BuildSource.
        for (var index = 0; index < keys.Count; index++)
        {
            // TO_VARIANT then TO_JSON renders strings quoted and escaped and numbers bare, so the
            // member text is valid JSON for each accepted source type.
            var value = Call("TO_JSON", Call(
                "TO_VARIANT",
                Sql.SingleNameExpr(TSqlForJsonPathQueryBuilder.ColumnName(index))));
            var member = Sql.Concatenation(
                StringLiteral($"\"{keys[index]}\":"),
                value);

            objectMembers.Add(Sql.Argument(member));
        }

        var objectCall = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT_COMPACT"),
            Sql.ArgumentList(objectMembers));

        // Members are joined with "," inside braces; for example two members give {"a":1,"b":"x"},
        // and a row whose values are all NULL gives {}.
        var objectJson = Sql.Concatenation(
            Sql.Concatenation(StringLiteral(ObjectOpen), Call("ARRAY_TO_STRING", objectCall, StringLiteral(Separator))),
            StringLiteral(ObjectClose));
        // LISTAGG returns NULL over zero rows, so the concatenation yields NULL rather than "[]"
        // for an empty input.
        var payload = Sql.Concatenation(
            Sql.Concatenation(StringLiteral(ArrayOpen), Call("LISTAGG", objectJson, StringLiteral(Separator))),
            StringLiteral(ArrayClose));
        // The replace runs over the whole payload, keys included, so a "/" inside a key or a value
        // is also written as "\/".
        var wholePayload = Call(
            "REPLACE",
            payload,
            StringLiteral(Solidus),
            StringLiteral(EscapedSolidus));
        var source = TSqlForJsonPathQueryBuilder.BuildSource(innerQuery, keys.Count);

        var fromClause = Sql.FromClause(true, new List<SqlFromElement> { source });
        // The non-empty guard sits beside the FROM clause so the aggregate still returns NULL, not
        // an empty array, when no rows qualify.
        var select = Sql.SelectBody(
            startOptions: null,
            new List<SqlExpr> { wholePayload },
            new List<SqlSelectBodyClause> { fromClause, TSqlForJsonPathQueryBuilder.BuildNonEmptyGuard() });

        return Sql.Select(select);
    }

    /// <summary>Builds an ANSI function with already-normalized arguments.</summary>
    /// <param name="functionName">Validated Snowflake function name.</param>
    /// <param name="arguments">Exact argument expressions.</param>
    /// <returns>A non-distinct function expression.</returns>
    private static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var sqlArguments = new List<SqlArgumentBase>();

        foreach (var argument in arguments)
        {
            sqlArguments.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(sqlArguments));
    }

    /// <summary>Writes a fixed single-line SQL string literal.</summary>
    /// <param name="value">The literal contents, not including quote delimiters.</param>
    /// <returns>A Snowflake string literal expression.</returns>
    private static SqlLiteralExpr StringLiteral(string value)
        => Sql.LiteralExpr(Sql.Literal(value.Replace("\\", "\\\\").Replace("'", "''")));
}
