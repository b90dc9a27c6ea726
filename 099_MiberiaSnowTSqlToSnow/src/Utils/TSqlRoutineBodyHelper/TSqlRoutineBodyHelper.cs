/*
 * Extension helpers that read the statements of a T-SQL routine body, unwrapping a body that is a
 * single compound block so callers see the block's inner statements. IsOnlyCompound is the shared
 * test: it succeeds only when the sequence holds exactly one TSqlStat wrapping a SqlCompoundStat.
 * GetTableValuedBodyStatements walks the unwrapped statements and reduces each through
 * ReduceTableValuedStatement. That step drops bare or NULL returns and replaces returned queries
 * and INSERT value subqueries with their query expressions.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.AnsiToSnow.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;

public static class TSqlRoutineBodyHelper
{
    public static Sequence<ISqlStatement>? GetStatements(this TSqlRoutineBody? node)
    {
        if (node is null) return null;

        return IsCompound(node, out var compound) ? compound.Statements : node.Statements;
    }

    public static Sequence<ISqlStatement>? GetStatementsIgnoringEmptyStatements(this TSqlRoutineBody? node)
    {
        if (node is null) return null;

        var statements = node.Statements;

        var cleanStatements = statements.WithoutEmptyStatements();

        // Empty statements are stripped only for the lone-compound test; when it fails, the
        // original statements are returned with any empties still in them.
        return IsOnlyCompound(cleanStatements, out var compound) ? compound.Statements : node.Statements;
    }

    public static int CountStatements(this TSqlRoutineBody node)
    {
        var bodyStatements = node.GetStatements();
        if (bodyStatements is null) return 0;

        // Empties are filtered after unwrapping, so a body of one compound holding a, an empty
        // statement and b counts as 2.
        return bodyStatements
            .WithoutEmptyStatements()
            .Count();
    }

    public static Sequence<ISqlStatement>? GetStatementsFromSf(this TSqlRoutineBody? node)
    {
        if (node is null) return null;

        // Same test as IsCompound, written inline: a single TSqlStat holding a compound yields the
        // compound's inner statements.
        if (node.Statements.Count == 1 && node.Statements[0] is TSqlStat { Stat: SqlCompoundStat compound })
        {
            return compound.Statements;
        }

        return node.Statements;
    }

    public static SqlCompoundStat? GetDeclaredBodyBlock(this TSqlRoutineBody node)
    {
        var count = node.Statements.Count;
        if (node.Begin.HasValue || count < 2) return null;

        if (node.Statements[count - 1] is not TSqlStat { Stat: SqlCompoundStat { Exception.HasValue: false } compound })
        {
            return null;
        }

        for (var i = 0; i < count - 1; i++)
        {
            if (node.Statements[i] is not TSqlStat
                {
                    Stat: SqlDeclareStatement or SqlCursorDeclare
                })
            {
                return null;
            }
        }

        return compound;
    }

    public static Atom GetBegin(this TSqlRoutineBody node)
    {
        if (IsCompound(node, out var compound))
        {
            return compound.Begin;
        }

        // Without a lone compound, the Begin comes from the body node itself.
        return node.Begin.Value;
    }

    public static List<ISqlStatement> GetTableValuedBodyStatements(this TSqlRoutineBody node)
    {
        var result = new List<ISqlStatement>();
        // Uses GetStatementsFromSf, so a lone compound is unwrapped; a null statement sequence
        // yields an empty list.
        var bodyStatements = node.GetStatementsFromSf();

        if (bodyStatements is null) return result;

        foreach (var statement in bodyStatements)
        {
            var reduced = ReduceTableValuedStatement(statement);
            if (reduced is not null)
            {
                result.Add(reduced);
            }
        }

        return result;
    }

    public static bool IsCompound(TSqlRoutineBody node, out SqlCompoundStat compound)
    {
        return IsOnlyCompound(node.Statements, out compound);
    }

    private static bool IsOnlyCompound(IEnumerable<ISqlStatement> statements, out SqlCompoundStat compound)
    {
        // compound stays null whenever false is returned.
        compound = null;
        using var iterator = statements.GetEnumerator();

        // Fails on an empty sequence, on a first item that is not a wrapped compound, or on any
        // second item. At most two MoveNext calls are made.
        if (!iterator.MoveNext() || iterator.Current is not TSqlStat { Stat: SqlCompoundStat innerStatCompound } ||
            iterator.MoveNext())
            return false;

        compound = innerStatCompound;
        return true;
    }

    private static ISqlStatement? ReduceTableValuedStatement(ISqlStatement stat)
    {
        // Matching uses the inner statement, but unchanged cases return the original wrapper stat.
        var statement = SqlStatementUtils.GetStatement(stat);

        switch (statement)
        {
            // Returns with no value or a NULL value yield null, so the caller leaves them out of
            // the list.
            case SqlReturnStatement returnStatement when IsBareOrNullReturn(returnStatement):
                return null;
            case SqlReturnStatement { ReturnValue: { HasValue: true } oValue }:
                var returnValue = oValue.Value;
                switch (returnValue)
                {
                    // A subquery is unwrapped to its query expression and a query value is
                    // returned as is. Any other value keeps the whole original statement.
                    case SqlSubQuery subQuery:
                        return subQuery.QueryExpression;
                    case ISqlQuery sqlQuery:
                        return sqlQuery;
                    default:
                        return stat;
                }

            // An INSERT whose body is a values subquery reduces to that query; other insert bodies
            // keep the statement.
            case SqlInsertStatement
            {
                Body: TSqlInsertBodyStatement
                {
                    IntoBody: { InsertBody: { HasValue: true } oInsertBody }
                }
            }:
            {
                var insertBody = oInsertBody.Value;

                switch (insertBody)
                {
                    case SqlInsertValuesSubQuery valuesSubQuery:
                        return valuesSubQuery.QueryExpression;
                    default:
                        return stat;
                }
            }
            default:
                return stat;
        }
    }

    private static bool IsBareOrNullReturn(SqlReturnStatement node)
    {
        if (!node.ReturnValue.HasValue)
            return true;

        var oValue = node.ReturnValue;

        // The comparison ignores case, so Null and null also count as a NULL return.
        return oValue.Value is SqlSingleNameExpr singleName && string.Equals(singleName.Name.Text, "NULL", StringComparison.OrdinalIgnoreCase);
    }
}
