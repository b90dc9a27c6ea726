/*
 * Rewrites loop-body expressions by swapping selected bind parameters for expressions built by the
 * caller. When a row-count expression is given, it also replaces SQLROWCOUNT with it. Instead of
 * returning a partial rewrite, it fails. TryFlattenAuditInsert runs this with no row count on each
 * value of a single INSERT ... VALUES statement and turns the statement into an INSERT over the
 * query that buildRejectQuery builds from the rewritten values. TryRewrite recurses through
 * function calls, binary operations and single-expression parentheses. A subtree with no
 * replaceable leaf is kept only when IsBlocked finds nothing in it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// AST-faithful recognition and rewrite rules for the common row-count-driven
/// PL/SQL exception-dump loop. The converter supplies the Snowflake-specific
/// replacement expressions, so this class performs no text substitution.
/// </summary>
internal static class ForAllRejectLoopFlattener
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// These names are matched case-insensitively through IsNamed.
    /// </summary>
    private const string RowCountName = "SQLROWCOUNT";
    private const string NextValName = "NEXTVAL";
    private const string CurrValName = "CURRVAL";

    /// <summary>
    /// Returns null unless the loop body, after termination wrappers are stripped, is exactly one
    /// INSERT ... VALUES statement and every value can be rewritten. Because allowOtherBinds is
    /// false, a bind that is neither a key of reads nor listed in blockedNames makes the flattening
    /// fail.
    /// </summary>
    internal static SqlInsertStatement? TryFlattenAuditInsert(
        IReadOnlyList<ISqlStatement> loopBody,
        IReadOnlyDictionary<string, Func<SqlExpr>> reads,
        IReadOnlyCollection<string> blockedNames,
        Func<IList<SqlExpr>, ISqlQuery> buildRejectQuery)
    {
        if (loopBody.Count != 1
            || Unwrap(loopBody[0]) is not SqlInsertStatement { Body: SqlInsertIntoBody body }
            || body.InsertBody.Value is not SqlInsertValuesConstructor values)
        {
            return null;
        }

        var rewritten = new List<SqlExpr>();
        // Values are rewritten in order, and one failure abandons the whole statement, so no
        // half-converted insert is returned.
        foreach (SqlExpr value in values.TableValueConstructor)
        {
            if (!TryRewrite(value, reads, rowCount: null, blockedNames, allowOtherBinds: false, out SqlExpr replacement))
            {
                return null;
            }
            rewritten.Add(replacement);
        }

        // Keeps the original target and column list, and replaces only the VALUES source with the
        // query built from the rewritten values.
        return Sql.InsertStatement(
            Sql.InsertStartKeyword(),
            Sql.InsertIntoBody(
                body.InsertionTarget,
                true,
                Sql.InsertValuesSubQuery(
                    buildRejectQuery(rewritten),
                    values.ColumnList.Value,
                    overrideClause: null,
                    usingClause: null)));
    }

    internal static bool TryRewrite(
        SqlExpr expression,
        IReadOnlyDictionary<string, Func<SqlExpr>> reads,
        SqlExpr? rowCount,
        IReadOnlyCollection<string> blockedNames,
        bool allowOtherBinds,
        out SqlExpr rewritten)
    {
        // rewritten starts as the input, so a false result or an unchanged subtree hands back the
        // original node.
        rewritten = expression;
        if (TryRewriteLeaf(expression, reads, rowCount, out SqlExpr? leaf) && leaf is not null)
        {
            rewritten = leaf;
            return true;
        }

        // A subtree with nothing to substitute is kept as it is, but only if none of its nodes is
        // blocked. For example, a bare SQLROWCOUNT with rowCount null fails here.
        if (!SelfAndDescendants(expression).Any(node => IsLeafToRewrite(node, reads, rowCount)))
        {
            return !SelfAndDescendants(expression).Any(
                node => IsBlocked(node, blockedNames, allowOtherBinds));
        }

        // Only these node kinds are rebuilt around substituted children. Any other kind that
        // contains a leaf returns false.
        switch (expression)
        {
            case SqlFunctionExpr function:
                return TryRewriteFunction(function, reads, rowCount, blockedNames, allowOtherBinds, out rewritten);
            case SqlBinaryOperation binary:
                if (TryRewrite(binary.Left, reads, rowCount, blockedNames, allowOtherBinds, out SqlExpr left)
                    && TryRewrite(binary.Right, reads, rowCount, blockedNames, allowOtherBinds, out SqlExpr right))
                {
                    rewritten = binary.Copy(left, right);
                    return true;
                }
                return false;
            // Only a single-element parenthesized list is handled. A list such as (a, b) that
            // contains a leaf falls to the default case.
            case SqlParenthesizedExpr parenthesized when parenthesized.Expr.Count == 1:
                if (TryRewrite(parenthesized.Expr.First, reads, rowCount, blockedNames, allowOtherBinds, out SqlExpr inner))
                {
                    rewritten = parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(inner));
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Strips nested termination wrappers until a statement remains that has no wrapped inner
    /// statement.
    /// </summary>
    internal static ISqlStatement Unwrap(ISqlStatement statement)
        => statement is ISqlStatementWithTermination termination && termination.GetStatement() is { } inner
            ? Unwrap(inner)
            : statement;

    private static bool TryRewriteFunction(
        SqlFunctionExpr function,
        IReadOnlyDictionary<string, Func<SqlExpr>> reads,
        SqlExpr? rowCount,
        IReadOnlyCollection<string> blockedNames,
        bool allowOtherBinds,
        out SqlExpr rewritten)
    {
        // Every argument goes through TryRewrite, so arguments without leaves are still checked
        // for blocked nodes. Any argument that is not a plain SqlArgument fails the whole call.
        rewritten = function;
        var arguments = new List<SqlArgumentBase>();
        foreach (SqlArgumentBase argumentBase in function.ArgumentList.Arguments)
        {
            if (argumentBase is not SqlArgument argument)
            {
                return false;
            }
            if (!TryRewrite(argument.Expr, reads, rowCount, blockedNames, allowOtherBinds, out SqlExpr expression))
            {
                return false;
            }
            arguments.Add(Sql.Argument(expression));
        }
        // The function keeps its name, and only the argument list is rebuilt.
        rewritten = Sql.FunctionExpr(
            function.Name,
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments.ToArray())));
        return true;
    }

    private static bool TryRewriteLeaf(
        IAst node,
        IReadOnlyDictionary<string, Func<SqlExpr>> reads,
        SqlExpr? rowCount,
        out SqlExpr? rewritten)
    {
        // A bind is a leaf when its unquoted name is a key in reads, matched with the dictionary's
        // own comparer. The factory is called on each match, so each occurrence gets a fresh
        // result from it.
        rewritten = null;
        if (node is SqlHostParameterName { Identifier: ISqlName bind }
            && reads.TryGetValue(bind.GetName(NameFormat.Unquoted), out Func<SqlExpr>? read))
        {
            rewritten = read();
            return true;
        }

        // SQLROWCOUNT counts as a leaf only when a rowCount replacement was supplied. Otherwise
        // IsBlocked rejects it.
        if (rowCount is not null
            && node is SqlSingleNameExpr rowCountName
            && IsNamed(rowCountName, RowCountName))
        {
            rewritten = rowCount;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Goes through TryRewriteLeaf, so testing a node also calls its read factory and discards the
    /// result.
    /// </summary>
    private static bool IsLeafToRewrite(
        IAst node,
        IReadOnlyDictionary<string, Func<SqlExpr>> reads,
        SqlExpr? rowCount)
        => TryRewriteLeaf(node, reads, rowCount, out _);

    /// <summary>
    /// Blocks bulk-exception references, NEXTVAL or CURRVAL member accesses, SQLROWCOUNT names and
    /// any name listed in blockedNames. When allowOtherBinds is false, it also blocks bind
    /// parameters whose name is not listed in blockedNames. List lookups ignore case.
    /// </summary>
    private static bool IsBlocked(
        IAst node,
        IReadOnlyCollection<string> blockedNames,
        bool allowOtherBinds)
        => node is OraPlSqlBulkExceptions
            || (node is SqlHostParameterName { Identifier: ISqlName bind }
                && !allowOtherBinds
                && !blockedNames.Contains(bind.GetName(NameFormat.Unquoted), StringComparer.OrdinalIgnoreCase))
            || (node is SqlMemberAccessExpr member
                && (IsNamed(member.Member, NextValName) || IsNamed(member.Member, CurrValName)))
            || (node is SqlSingleNameExpr name && IsNamed(name, RowCountName))
            || (node is ISqlName blockedName
                && blockedNames.Contains(blockedName.GetName(NameFormat.Unquoted), StringComparer.OrdinalIgnoreCase));

    private static bool IsNamed(ISqlName name, string expected)
        => string.Equals(name.GetName(NameFormat.Unquoted), expected, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Yields the root before its descendants, so a check also covers the expression itself.
    /// </summary>
    private static IEnumerable<IAst> SelfAndDescendants(SqlExpr expression)
    {
        yield return expression;
        foreach (IAst descendant in expression.Descendants())
        {
            yield return descendant;
        }
    }
}
