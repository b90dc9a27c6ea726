/*
 * Recognizes Oracle PL/SQL shapes that only drop tables: a cursor FOR loop over a SELECT whose
 * WHERE holds one IN list of string literals and whose body runs a single EXECUTE IMMEDIATE of a
 * DROP TABLE, and an IF whose only statement is such a drop. TryGetStaticDropTableNames yields the
 * literal table names, and TryGetDropTableVariable yields the name the dynamic statement drops.
 * Both rest on TryGetDynamicDropTarget, which reads either an already analyzed dynamic block or a
 * 'DROP TABLE ' || suffix concatenation. IsDropOnlyLoop ties the dropped name back to the IN
 * column through the loop's cursor name, and no method keeps state between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

internal static class OraDynamicDropShape
{
    /// <summary>
    /// Compared case-insensitively against the literal text after its quotes are trimmed, so the
    /// trailing space must be inside the source literal too.
    /// </summary>
    private const string DropTablePrefix = "DROP TABLE ";

    /// <summary>
    /// Succeeds only when every check passes; on any failure tableNames stays the empty array.
    /// Example: WHERE table_name IN ('A','B') with a drop-only body gives ["A","B"].
    /// </summary>
    internal static bool TryGetStaticDropTableNames(OraPlCursorForLoop loop, out IReadOnlyList<string> tableNames)
    {
        tableNames = System.Array.Empty<string>();
        if (!loop.CursorOrSelect.HasValue2)
        {
            return false;
        }

        // Accepts a bare SELECT or one wrapped in a nested query; any other cursor source leaves
        // selectBody null and ends the search.
        var selectBody = loop.CursorOrSelect.Value2 switch
        {
            SqlSelect select => select,
            SqlNestedQuery { Select: SqlSelect select } => select,
            _ => null
        };
        var whereCondition = selectBody?.SelectBody.WhereClause?.Condition;

        if (whereCondition is null)
        {
            return false;
        }

        if (!TryGetSingleInPredicate(whereCondition, out var inPredicate) || inPredicate is null)
        {
            return false;
        }

        var literals = inPredicate.GetLiteralInListDomain();
        // Equal counts between the literal domain and the parenthesized list mean every list item
        // is a literal, so a list mixing literals with a variable fails here.
        if (literals is null ||
            literals.Count == 0 ||
            inPredicate.InPredicateValue is not SqlParenthesizedExpr literalList ||
            literals.Count != literalList.Expr.Count ||
            !IsDropOnlyLoop(loop, inPredicate))
        {
            return false;
        }

        // Only single quotes at the two ends are stripped; the rest of each literal is kept as
        // written.
        tableNames = literals.Select(literal => literal.Trim('\'')).ToList();
        return tableNames.Count > 0;
    }

    /// <summary>
    /// Requires the IF to hold nothing but one EXECUTE IMMEDIATE whose dropped name can be read;
    /// the name may be a variable, a record field such as r.tname, or a table name, with leading
    /// colons removed.
    /// </summary>
    internal static bool TryGetDropTableVariable(
        SqlIfStatement ifStatement,
        out string tableVariable)
    {
        tableVariable = string.Empty;
        if (!TryGetDropTableIfExecute(ifStatement, out var execute))
        {
            return false;
        }

        if (!TryGetDynamicDropTarget(execute, out var target))
        {
            return false;
        }

        tableVariable = target;
        return !string.IsNullOrEmpty(tableVariable);
    }

    /// <summary>
    /// execute can be set even when false is returned, for a lone EXECUTE that is not immediate, so
    /// callers should go by the return value.
    /// </summary>
    internal static bool TryGetDropTableIfExecute(SqlIfStatement ifStatement, out SqlExecute? execute)
    {
        execute = null;
        if (ifStatement.ElseIf.Any() ||
            ifStatement.Else.HasValue ||
            ifStatement.Statements is not { Count: 1 })
        {
            return false;
        }

        execute = GetExecuteStatement(ifStatement.Statements[0]);
        return execute?.ExecuteStart is SqlExecuteImmediate;
    }

    private static bool TryGetSingleInPredicate(SqlExpr condition, out SqlInPredicate? inPredicate)
    {
        var predicates = new List<SqlInPredicate>();
        // Walks only through AND and parentheses, so an IN under OR, NOT or any other node is not
        // found, and two IN lists fail the single match.
        CollectInPredicates(condition, predicates);

        if (predicates is not [var singlePredicate])
        {
            inPredicate = null;
            return false;
        }

        inPredicate = singlePredicate;
        return true;
    }

    private static void CollectInPredicates(
        SqlExpr expression,
        ICollection<SqlInPredicate> predicates)
    {
        switch (expression)
        {
            case SqlInPredicate inPredicate:
                predicates.Add(inPredicate);
                return;
            case SqlAnd sqlAnd:
                CollectInPredicates(sqlAnd.Left, predicates);
                CollectInPredicates(sqlAnd.Right, predicates);
                return;
            case SqlParenthesizedExpr parenthesized:
                var inner = parenthesized.GetExpr();
                // Stops when GetExpr hands back the same node, which would otherwise recurse
                // without end.
                if (!ReferenceEquals(inner, parenthesized))
                {
                    CollectInPredicates(inner, predicates);
                }

                return;
        }
    }

    /// <summary>
    /// The body must be exactly one statement. If a drop target is readable it must be the loop's
    /// cursor column; otherwise an analyzed dynamic block qualifies when every branch is a DROP
    /// TABLE.
    /// </summary>
    private static bool IsDropOnlyLoop(OraPlCursorForLoop loop, SqlInPredicate inPredicate)
    {
        if (loop.Loop.Statements is not { Count: 1 })
        {
            return false;
        }

        var bodyExecute = GetExecuteStatement(loop.Loop.Statements[0]);
        if (!TryGetDynamicDropTarget(bodyExecute, out var target))
        {
            return IsLoweredDropOnlyExecution(bodyExecute);
        }

        return IsSelectedCursorColumn(loop, inPredicate, target);
    }

    private static bool IsSelectedCursorColumn(
        OraPlCursorForLoop loop,
        SqlInPredicate inPredicate,
        string targetName)
    {
        if (inPredicate.GetLeftPart() is not ISqlName selectedColumn)
        {
            return false;
        }

        var fullColumnName = selectedColumn.GetName(NameFormat.Unformatted);
        // Builds cursor.column, e.g. cursor r and IN column table_name give "r.table_name", the
        // same form TryGetDynamicDropTarget builds for a member access suffix.
        var cursorColumnName = $"{loop.CursorName.GetName(NameFormat.Unformatted)}.{fullColumnName}";
        return targetName.Equals(cursorColumnName, System.StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsLoweredDropOnlyExecution(SqlExecute? execute)
    {
        if (execute is not ISqlDynamicSqlExecution dynamicSqlExecution ||
            dynamicSqlExecution.GetDynamicSqlExpression() is not SqlDynamicSqlBlockExpr block)
        {
            return false;
        }

        // An empty branch list is rejected, since All would be true for it.
        return block.Branches.Count > 0 && block.Branches.All(branch =>
            TryGetDropTableStatement(branch, out _));
    }

    private static bool TryGetDropTableStatement(
        ICompound? branch,
        out SqlDropTableStatement? dropTable)
    {
        // Peels wrappers holding exactly one statement (units, terminated statements, compound
        // blocks) until a DROP TABLE or anything else appears; a wrapper with two statements
        // fails.
        var current = branch;
        while (true)
        {
            switch (current)
            {
                case SqlDropTableStatement statement:
                    dropTable = statement;
                    return true;
                case OrasUnit { Stats: { Count: 1 } stats }:
                    current = stats[0];
                    continue;
                case ISqlStatementWithTermination withTermination:
                    current = withTermination.GetStatement();
                    continue;
                case SqlCompoundStat { Statements: { Count: 1 } statements }:
                    current = statements[0];
                    continue;
                default:
                    dropTable = null;
                    return false;
            }
        }
    }

    private static bool TryGetDynamicDropTarget(SqlExecute? execute, out string targetName)
    {
        targetName = string.Empty;
        // Only an EXECUTE IMMEDIATE that exposes its dynamic SQL expression is considered.
        if (execute?.ExecuteStart is not SqlExecuteImmediate ||
            execute is not ISqlDynamicSqlExecution dynamicSqlExecution)
        {
            return false;
        }

        var dynamicExpression = dynamicSqlExecution.GetDynamicSqlExpression();
        if (dynamicExpression is SqlDynamicSqlBlockExpr block)
        {
            return TryGetAnalyzedDynamicDropTarget(block, out targetName);
        }

        // Unanalyzed text must be a concatenation whose left side is the literal 'DROP TABLE ' in
        // any letter case; anything further concatenated sits inside the suffix.
        if (dynamicExpression is not SqlConcatenation
            {
                Left: SqlLiteralExpr prefix,
                Right: var suffix
            } ||
            !prefix.GetValue().Trim('\'').Equals(
                DropTablePrefix,
                System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        switch (suffix)
        {
            // A member access yields owner.member, the same form that IsSelectedCursorColumn
            // compares against (tested first: a member access is also an ISqlName here).
            case SqlMemberAccessExpr { Owner: ISqlName owner, Member: { } member }:
                targetName = $"{owner.GetName(NameFormat.Unformatted)}.{member.GetName(NameFormat.Unformatted)}";
                return !string.IsNullOrEmpty(targetName);
            case ISqlName sqlName:
                targetName = NormalizeTargetName(sqlName.GetName(NameFormat.FullName));
                return !string.IsNullOrEmpty(targetName);
        }

        // For any other suffix, such as a function call around a bind variable, exactly one host
        // parameter anywhere beneath it is accepted; zero or several fail.
        var hostParameters = suffix
            .Descendants(includeSelf: false)
            .OfType<SqlHostParameterName>()
            .ToArray();
        if (hostParameters is not [{ Identifier: ISqlName hostParameter }])
        {
            return false;
        }

        targetName = NormalizeTargetName(hostParameter.GetName(NameFormat.FullName));
        return !string.IsNullOrEmpty(targetName);
    }

    private static bool TryGetAnalyzedDynamicDropTarget(
        SqlDynamicSqlBlockExpr block,
        out string targetName)
    {
        targetName = string.Empty;
        // The analyzed block must have one branch that drops exactly one table.
        if (block.Branches.Count != 1 ||
            !TryGetDropTableStatement(block.Branches[0], out var dropTable) ||
            dropTable is not { TableNames: [var tableName] })
        {
            return false;
        }

        targetName = NormalizeTargetName(tableName.GetName(NameFormat.FullName));
        return !string.IsNullOrEmpty(targetName);
    }

    /// <summary>
    /// Unwraps the Oracle statement wrapper; anything that is not an EXECUTE gives null.
    /// </summary>
    internal static SqlExecute? GetExecuteStatement(ISqlStatement statement)
    {
        return statement switch
        {
            OraStat { Stat: SqlExecute execute } => execute,
            SqlExecute execute => execute,
            _ => null
        };
    }

    /// <summary>
    /// Removes every leading colon, so ":tname" becomes "tname" and matches the plain variable
    /// name.
    /// </summary>
    private static string NormalizeTargetName(string name)
    {
        return name.TrimStart(':');
    }
}
