using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decides whether a dynamic SQL batch returns no result set or exactly one result set on every
/// path, and flags the queries that deliver that single result set.
/// </summary>
public static class TSqlDynamicSqlResultSetShape
{
    /// <summary>
    /// Cached form of <see cref="TryClassify"/>: classifies on a miss and stores the outcome as a
    /// decoration, and on a hit reads the decoration back.
    /// </summary>
    public static bool TryGetOrClassify(TSqlsBatch batch, IDecorable instance, out bool returnsSingleResultSet)
    {
        var cached = TSqlDecorations.GetDynamicSqlResultSetShapeOutcome(batch, instance);
        // NotClassified is the only miss state; Refused is cached too, so a batch whose shape
        // cannot be proven is not analyzed again.
        if (cached == TSqlDynamicSqlResultSetShapeOutcome.NotClassified)
        {
            if (!TryClassify(batch, out returnsSingleResultSet))
            {
                TSqlDecorations.SetDynamicSqlResultSetShapeOutcome(batch, instance,
                    TSqlDynamicSqlResultSetShapeOutcome.Refused);
                return false;
            }
            cached = returnsSingleResultSet
                ? TSqlDynamicSqlResultSetShapeOutcome.SingleResultSet
                : TSqlDynamicSqlResultSetShapeOutcome.NoResultSet;
            TSqlDecorations.SetDynamicSqlResultSetShapeOutcome(batch, instance, cached);
            return true;
        }
        // On a hit, Refused reports false and leaves the out value false, matching what a fresh
        // refusal returns.
        returnsSingleResultSet = cached == TSqlDynamicSqlResultSetShapeOutcome.SingleResultSet;
        return cached != TSqlDynamicSqlResultSetShapeOutcome.Refused;
    }

    /// <summary>
    /// True when the batch's result shape can be proven: either it holds no result-set query at all
    /// (<paramref name="returnsSingleResultSet"/> false), or it yields exactly one result set on every
    /// path (<paramref name="returnsSingleResultSet"/> true), as a straight-line body ending in a query
    /// or a single IF whose every arm ends in one. False when the shape cannot be proven.
    /// </summary>
    public static bool TryClassify(TSqlsBatch batch, out bool returnsSingleResultSet)
    {
        returnsSingleResultSet = false;
        // A missing batch or statement list is treated as returning no result set rather than as
        // unprovable.
        if (batch == null || batch.Statements == null)
            return true;

        // A batch without any result-set query yields no result set.
        if (!ContainsResultSetQueryStatement(batch))
            return true;

        // Checked only after the no-query test, so an erroneous batch without any result-set query
        // is still admitted as returning nothing.
        if (batch.IsError)
            return false;

        // Tail-selects shape: every statement before a final result-set query must fall through to it,
        // with no result-set query of its own.
        if (IsStraightLineSingleResultSet(batch))
        {
            returnsSingleResultSet = true;
            return true;
        }

        // The IF form is admitted only when it is the batch's sole statement; anything before or
        // after it would need its own fall-through proof.
        if (batch.Statements.Count == 1
            && batch.Statements[0] is TSqlsStat { Statement: SqlBaseIf ifStatement }
            && AlwaysYieldsExactlyOneResultSet(ifStatement))
        {
            returnsSingleResultSet = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Flags the observable result of an admitted single-result-set body: on a straight-line body
    /// the final statement; on an IF body each arm's final statement.
    /// </summary>
    public static void MarkSingleResultSetQueries(TSqlsBatch batch, IDecorable instance)
    {
        // Assumes the batch was admitted by TryClassify; the straight-line test is re-run because
        // the outcome alone does not say which of the two shapes matched.
        if (IsStraightLineSingleResultSet(batch) && batch.Statements[^1] is TSqlsStat finalStat && finalStat.Statement != null)
            MarkTail(finalStat.Statement, instance);

        else if (batch.Statements[0] is TSqlsStat ifStat && ifStat.Statement is SqlBaseIf ifStatement)
            MarkIf(ifStatement, instance);
    }

    private static bool IsStraightLineSingleResultSet(TSqlsBatch batch)
    {
        var statementCount = batch.Statements.Count;
        // At least two statements are required, so a lone SELECT is not straight-line; a lone
        // query batch is then refused by TryClassify unless it is an IF.
        if (statementCount < 2
            || batch.Statements[^1] is not TSqlsStat finalStat
            || finalStat.Statement is not { } finalCompound
            || !TailIsResultSetQuery(finalCompound))
        {
            return false;
        }
        for (var i = 0; i < statementCount - 1; i++)
        {
            // A prefix statement must both fall through and produce no rows of its own; for
            // example DECLARE; SET; SELECT passes, but SELECT; SELECT fails on the first.
            if (batch.Statements[i] is TSqlsStat { Statement: { } statement }
                && AlwaysFallsThrough(statement)
                && !ContainsResultSetQuery(statement))
            {
                continue;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// True when the statement, unwrapped from its carrier, is a result-set query whose analysis
    /// did not fail.
    /// </summary>
    private static bool TailIsResultSetQuery(ICompound statement)
    {
        return statement switch
        {
            TSqlStat stat => stat.Stat != null && TailIsResultSetQuery(stat.Stat),
            ISqlSetQuery query => !statement.IsError && TSqlResultSetQueryHelper.IsResultSetQuery(query),
            _ => false,
        };
    }

    /// <summary>
    /// True when control always reaches the next statement: the statement is one of the enumerated
    /// non-branching shapes. Statements that don't produce a result set at all (declares, sets) are
    /// in the set too — they run before the tail and don't change its row shape.
    /// </summary>
    private static bool AlwaysFallsThrough(ICompound statement)
    {
        // Error nodes are refused before unwrapping, so an erroneous carrier never reaches its
        // inner statement.
        if (statement.IsError)
            return false; // a node whose analysis died cannot prove the exclusion either way
        return statement switch
        {
            TSqlStat stat => stat.Stat != null && AlwaysFallsThrough(stat.Stat),
            SqlDeclareStatement or TSqlSetStatement or SqlSelect or SqlInsertStatement
                or TSqlUpdateStatement or TSqlDelete or TSqlMergeStatement
                or SqlCreateTable or SqlDropTableStatement or SqlTruncateTableStatement or TSqlPrint => true,
            // sp_executesql with OUTPUT parameters runs in place and falls through.
            SqlExecute execute => IsOutputSpExecuteSql(execute),
            // Anything else (control flow, other EXECUTEs) is not proven to fall through.
            _ => false,
        };
    }

    /// <summary>
    /// True when the EXECUTE is a <c>sp_executesql</c> call with at least one OUTPUT parameter
    /// after its statement and parameter-definition arguments.
    /// </summary>
    public static bool IsOutputSpExecuteSql(SqlExecute execute)
    {
        if (execute.ExecuteBody is not TSqlExecuteSpExecSqlBody spExecSqlBody)
            return false;
        // Skip(2) passes over the statement text and parameter-definition arguments; only later
        // arguments can carry OUTPUT.
        return spExecSqlBody.Parameters.Skip(2).Any(parameter =>
            parameter is TSqlExecuteProcedureArg procedureArg && procedureArg.Output.HasValue);
    }

    private static bool ContainsResultSetQueryStatement(TSqlsBatch batch)
    {
        foreach (var scriptStat in batch.Statements)
        {
            if (scriptStat is TSqlsStat { Statement: { } statement } && ContainsResultSetQuery(statement))
                return true;
        }
        return false;
    }

    private static bool ContainsResultSetQuery(ICompound statement)
    {
        return statement switch
        {
            null => false,
            TSqlStat stat => ContainsResultSetQuery(stat.Stat),
            ISqlSetQuery query => TSqlResultSetQueryHelper.IsResultSetQuery(query),
            SqlCompoundStat compound => AnyContainsResultSetQuery(compound.Statements),
            SqlBaseIf ifStatement => AnyArmContainsResultSetQuery(ifStatement),
            SqlWhile whileStatement when whileStatement.Body != null => AnyContainsResultSetQuery(whileStatement.Body.Statements),
            // A try/catch counts when either its try part or its catch part carries a query.
            TSqlTryCatchStatement tryCatch => AnyContainsResultSetQuery(tryCatch.TryStatement)
                || AnyContainsResultSetQuery(tryCatch.CatchStatement),
            TSqlLabeledMultiStat labeledMulti => AnyContainsResultSetQuery(labeledMulti.Statements),
            // A DML carrying OUTPUT returns its affected rows as a result set; without OUTPUT the
            // statement returns no rowset.
            SqlInsertStatement or TSqlUpdateStatement or TSqlDelete or TSqlMergeStatement
                => HasOutputClause(statement),
            _ => false,
        };
    }

    private static bool AnyContainsResultSetQuery(Sequence<ISqlStatement> statements)
    {
        if (statements == null)
            return false;
        foreach (var statement in statements)
        {
            if (ContainsResultSetQuery(statement))
                return true;
        }
        return false;
    }

    private static bool AnyArmContainsResultSetQuery(SqlBaseIf ifStat)
    {
        if (AnyContainsResultSetQuery(ifStat.Statements))
            return true;
        if (ifStat.ElseIf != null)
        {
            foreach (var branch in ifStat.ElseIf)
            {
                if (AnyContainsResultSetQuery(branch.Statements))
                    return true;
            }
        }
        // An IF with no ELSE has no else arm to inspect.
        if (ifStat.Else.HasValue)
            return AnyContainsResultSetQuery(ifStat.Else.Value.Statements);
        return false;
    }

    /// <summary>True when an OUTPUT clause appears anywhere below the statement.</summary>
    private static bool HasOutputClause(ICompound statement)
        => statement.DescendentCompounds(false).OfType<SqlOutputClause>().Any();

    private static bool AlwaysYieldsExactlyOneResultSet(SqlBaseIf ifStat)
    {
        // Without an ELSE the false path yields no result set, so exactly-one cannot hold on every
        // path.
        if (ifStat.IsError || !ifStat.Else.HasValue)
            return false;
        if (!ArmYieldsExactlyOneResultSet(ifStat.Statements))
            return false;
        if (ifStat.ElseIf != null)
        {
            foreach (var branch in ifStat.ElseIf)
            {
                if (!ArmYieldsExactlyOneResultSet(branch.Statements))
                    return false;
            }
        }
        return ArmYieldsExactlyOneResultSet(ifStat.Else.Value.Statements);
    }

    private static bool ArmYieldsExactlyOneResultSet(Sequence<ISqlStatement> statements)
    {
        // An empty arm yields nothing, which breaks exactly-one on that path.
        if (statements == null || statements.Count == 0)
            return false;
        for (var i = 0; i < statements.Count - 1; i++)
        {
            // Any earlier query in the arm would make that path return two or more result sets.
            if (ContainsResultSetQuery(statements[i]))
                return false;
        }
        return TailYieldsExactlyOneResultSet(statements[^1]);
    }

    /// <summary>
    /// True only when the statement itself yields exactly one rowset. Unlike <see cref="ContainsResultSetQuery"/>,
    /// a wrapper node is not enough: <c>IF a THEN SELECT ... ELSE UPDATE ...</c> contains a query but
    /// returns zero rows on one path.
    /// </summary>
    private static bool TailYieldsExactlyOneResultSet(ICompound statement)
    {
        return statement switch
        {
            null or { IsError: true } => false,
            TSqlStat stat => TailYieldsExactlyOneResultSet(stat.Stat),
            ISqlSetQuery query => TSqlResultSetQueryHelper.IsResultSetQuery(query),
            SqlCompoundStat compound => ArmYieldsExactlyOneResultSet(compound.Statements),
            SqlBaseIf ifStatement => AlwaysYieldsExactlyOneResultSet(ifStatement),
            _ => false,
        };
    }

    /// <summary>Stamps the final query of every arm of the IF — the tails whose rowsets the
    /// routine hands back on their paths.</summary>
    private static void MarkIf(SqlBaseIf ifStatement, IDecorable instance)
    {
        MarkArm(ifStatement.Statements, instance);
        if (ifStatement.ElseIf != null)
        {
            foreach (var branch in ifStatement.ElseIf)
                MarkArm(branch.Statements, instance);
        }
        if (ifStatement.Else.HasValue)
            MarkArm(ifStatement.Else.Value.Statements, instance);
    }

    private static void MarkArm(Sequence<ISqlStatement> statements, IDecorable instance)
    {
        // An empty arm has no tail to stamp.
        if (statements == null || statements.Count == 0)
            return;
        MarkTail(statements[^1], instance);
    }

    /// <summary>Unwraps nested control flow (BEGIN...END / IF) down to the arm's final query and
    /// marks it as a result set the routine must declare.</summary>
    private static void MarkTail(ICompound statement, IDecorable instance)
    {
        // Node types without a case, such as an OUTPUT DML tail, are left unmarked.
        switch (statement)
        {
            case TSqlStat stat:
                MarkTail(stat.Stat, instance);
                break;
            case ISqlSetQuery query:
                TSqlDecorations.MarkShouldDeclareResultset(query, instance);
                break;
            case SqlCompoundStat compound:
                MarkArm(compound.Statements, instance);
                break;
            case SqlBaseIf ifStatement:
                MarkIf(ifStatement, instance);
                break;
        }
    }
}
