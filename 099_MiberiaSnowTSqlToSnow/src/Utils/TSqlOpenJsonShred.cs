namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Helpers that lower a T-SQL <c>CROSS APPLY OPENJSON(...)</c> with a single argument into a
/// ``TABLE(FLATTEN(INPUT => PARSE_JSON(...)))`` source and rewrite reads of its shredded columns.
/// </summary>
public static class TSqlOpenJsonShred
{
    /// <summary>The shredded column holding an array element's value.</summary>
    public const string ValueColumn = "value";

    /// <summary>The shredded column holding an object member's property name.</summary>
    public const string KeyColumn = "key";

    /// <summary>The shredded column holding the element's runtime JSON type.</summary>
    public const string TypeColumn = "type";

    /// <summary>The shredded column holding an array element's position.</summary>
    public const string IndexColumn = "index";

    /// <summary>
    /// The call name is compared in SnowScript form ignoring case, so openjson and OPENJSON both
    /// match.
    /// </summary>
    private const string OpenJson = "OPENJSON";

    private const string InputArgument = "INPUT";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Recognizes a ``CROSS APPLY`` whose applied table is a single-argument ``OPENJSON`` call
    /// without a WITH table hint that carries a correlation name.
    /// </summary>
    /// <param name="element">The candidate join element.</param>
    /// <returns>The ``OPENJSON`` call when the element is the supported shape; otherwise <c>null</c>.</returns>
    public static SqlTableValuedFunctionCall? TryRecognizeCrossApplyCall(SqlFromElement? element)
    {
        if (element is not SqlJoinedTable
            {
                Join: TSqlCrossOuterApplyClause
                {
                    // Only an applied table that is present and is a table-valued function call
                    // fits; OUTER APPLY is rejected next by the keyword text.
                    TableReference2: { HasValue: true, Value: SqlTableValuedFunctionCall call },
                } apply,
            }
            || !string.Equals("Cross", apply.CrossOuter.Text, StringComparison.OrdinalIgnoreCase)
            || !IsSingleArgumentOpenJson(call)
            || GetCorrelationName(call).Length == 0)
        {
            return null;
        }

        return call;
    }

    /// <summary>
    /// Gets the ``AS`` correlation name of a factor, normalized through
    /// <see cref="CommonUtils.StripIdentifierDelimiters(string)"/>.
    /// </summary>
    /// <param name="factor">The table factor.</param>
    /// <returns>The normalized correlation name, which is empty when there is none.</returns>
    public static string GetCorrelationName(SqlTableFactor factor)
        => factor.GetOption<SqlAsCorrelationName>()?.CorrelationName is { HasValue: true } name
            ? Normalize(name.Value.GetName(NameFormat.Friendly))
            : string.Empty;

    /// <summary>
    /// Normalizes an object or column name by stripping its identifier delimiters through
    /// <see cref="CommonUtils.StripIdentifierDelimiters(string)"/>.
    /// </summary>
    public static string Normalize(string name) => CommonUtils.StripIdentifierDelimiters(name);

    /// <summary>
    /// Whether a column name, once normalized, is one of the two columns whose reads are
    /// rewritten: ``key`` or ``value``.
    /// </summary>
    public static bool IsRewritableColumn(string simpleName)
    {
        simpleName = Normalize(simpleName);
        return simpleName.Equals(KeyColumn, StringComparison.OrdinalIgnoreCase)
               || simpleName.Equals(ValueColumn, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether a column name, once normalized, names a shredded column: ``key``, ``value`` or
    /// ``type``, as opposed to ``index``.
    /// </summary>
    public static bool NamesShreddedColumn(string simpleName)
    {
        simpleName = Normalize(simpleName);
        return simpleName.Equals(KeyColumn, StringComparison.OrdinalIgnoreCase)
               || simpleName.Equals(ValueColumn, StringComparison.OrdinalIgnoreCase)
               || simpleName.Equals(TypeColumn, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether the node, or failing that the original node, is marked as a lowered
    /// ``OPENJSON`` shred.
    /// </summary>
    public static bool IsClaimedShred(ICompound? node, IAst? originalNode, IDecorable instance)
        => node != null && TSqlOpenJsonShredDecorations.IsLoweredOpenJsonShred(node, instance)
           || originalNode is ICompound original && TSqlOpenJsonShredDecorations.IsLoweredOpenJsonShred(original, instance);

    /// <summary>
    /// Builds ``TABLE(FLATTEN(INPUT => PARSE_JSON(<paramref name="input"/>)))``, carrying
    /// <paramref name="alias"/> as its correlation name when one is given.
    /// </summary>
    public static SqlTableFactor BuildFlattenRowSource(SqlExpr input, SqlAsCorrelationName? alias)
    {
        List<SqlArgumentBase> flattenArguments =
        [
            Sql.NamedArgument(Sql.SimpleName(InputArgument), Call("PARSE_JSON", input)),
        ];
        var flatten = Sql.FunctionExpr(Sql.SingleNameExpr("FLATTEN"), Sql.ArgumentList(flattenArguments));

        List<ISqlTableFactorOption>? options = null;
        // Without an alias no option list is passed, rather than an empty list.
        if (alias != null)
        {
            options = [alias];
        }

        List<SqlArgumentBase> tableArguments = [Sql.Argument(flatten)];
        return Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            Sql.ArgumentList(tableArguments),
            options);
    }

    /// <summary>
    /// Builds the rewritten read of one column: ``key`` becomes ``NVL(q.key,
    /// TO_VARCHAR(q.index))``, any other column ``TO_VARCHAR(q.value)``.
    /// </summary>
    /// <param name="qualifier">The qualifier bound by the source factor.</param>
    /// <param name="column">The shredded column being read.</param>
    public static SqlExpr BuildColumnRead(string qualifier, string column)
    {
        // For arrays FLATTEN leaves key null, so NVL falls back to the element's position as text.
        // For [10,20] that gives the keys "0" and "1".
        if (column.Equals(KeyColumn, StringComparison.OrdinalIgnoreCase))
        {
            return Call(
                "NVL",
                [
                    FlattenColumn(qualifier, KeyColumn),
                    Call("TO_VARCHAR", [FlattenColumn(qualifier, IndexColumn)]),
                ]);
        }

        // Every column other than key, including type, reads the value column.
        return Call("TO_VARCHAR", [FlattenColumn(qualifier, ValueColumn)]);
    }

    /// <summary>
    /// Projects <paramref name="read"/> under the name of the shredded <paramref name="column"/>.
    /// </summary>
    public static SqlExpr ProjectAs(SqlExpr read, string column)
        => Sql.ExprAlias(read, Sql.AsClause(Sql.SimpleName(column), true));

    private static bool IsSingleArgumentOpenJson(SqlTableValuedFunctionCall call)
        => call.Name?.GetName(NameFormat.SnowScript).Equals(OpenJson, StringComparison.OrdinalIgnoreCase) == true
           && call.GetOption<TSqlWithTableHintClause>() is null
           && call.ArgumentList?.Arguments.Count == 1;

    private static SqlExpr FlattenColumn(string qualifier, string column)
        => Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(qualifier),
            Sql.SingleNameExpr(column));

    private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var argumentList = new List<SqlArgumentBase>();
        foreach (var argument in arguments)
        {
            argumentList.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(argumentList));
    }
}
