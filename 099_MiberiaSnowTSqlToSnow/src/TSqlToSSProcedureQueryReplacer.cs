/*
 * Rewrites T-SQL procedure statements that produce result sets into Snow Script statements that
 * store those results in variables named ProcedureResultSet or ProcedureResultSetN. ReplaceNode
 * handles a single query statement. TryProcessIfCondition walks an IF's then, ELSE IF and ELSE
 * branches, descending into compound blocks and nested IFs, and replaces applicable queries,
 * captured procedure calls and result-producing EXECUTE statements. A ref flag threads through
 * that walk, and the IF is rebuilt only when some branch statement was replaced. With several
 * result sets, a TABLE-typed declaration is appended to the context's ResultSetToReturnDeclaration
 * list; single-result-set mode declares nothing here.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using SfEmit = Miberia.SnowFlake.Sql.Ast.SfEmit;
using SFAst = Miberia.SnowFlake.Sql.Ast;
using AnsiAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

public class TSqlToSSProcedureQueryReplacer
{
    private static SqlEmit Sql = SqlEmit.Instance;
    private static SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Determines if the TSQL node represents a query that needs a resultset variable declaration.
    /// </summary>
    public static bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // Only a wrapped set query qualifies, and only when the item's decorations mark it as
        // needing a result-set declaration; an IF or any other statement returns false.
        return node.Stat is ISqlSetQuery setQuery &&
               TSqlDecorations.GetShouldDeclareResultset(setQuery, context.ItemInstance);
    }

    /// <summary>
    /// Replaces a TSQL query node with Snow Script equivalent statements.
    /// </summary>
    public static ISqlStatement[] ReplaceNode(
        TSqlStat node,
        TSqlToSnowContext ctx,
        int currentReturnset,
        bool singleReturnset)
    {
        // With several result sets each query gets its own numbered variable; for example,
        // currentReturnset 2 declares ProcedureResultSet2. Single mode writes to the unnumbered
        // ProcedureResultSet and adds no declaration.
        if (!singleReturnset)
        {
            AddDeclareResultsetVariable(ctx, $"ProcedureResultSet{currentReturnset}");
        }

        // The statement is cast to ISqlSetQuery with as, so IsApplicable should hold before this
        // is called; otherwise the emitters receive a null query.
        return BuildReplacementStatements(node, currentReturnset, singleReturnset);
    }

    /// <summary>
    /// Tries to process an IF statement that may contain SELECT results.
    /// </summary>
    /// <returns>The processed IF statement, or null if no SELECT results were found.</returns>
    public static ISqlStatement TryProcessIfCondition(SqlBaseIf ifNode, TSqlToSnowContext ctx, int currentReturnSet, bool singleReturnSet, bool captureDynamicProcedureResult)
    {
        var anyProcessed = false;
        // The ref flag is not read afterwards; the result is judged by whether BuildProcessedIf
        // returned null.
        var assignment = BuildProcessedIf(ifNode, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref anyProcessed);

        if (assignment is null)
            return null;

        // One declaration is added per processed IF rather than per branch, since every branch
        // assigns the same numbered variable.
        if (!singleReturnSet)
        {
            AddDeclareResultsetVariable(ctx, $"ProcedureResultSet{currentReturnSet}");
            return assignment;
        }
        else
            ctx.ResultSetAssignedConditionally = true;

        return assignment;
    }

    private static SFAst.SfStat BuildProcessedIf(SqlBaseIf ifNode, TSqlToSnowContext ctx, int currentReturnSet, bool singleReturnSet, bool captureDynamicProcedureResult, ref bool anyProcessed)
    {
        // Error nodes are left as they are; null makes callers keep the original statement.
        if (ifNode.IsError)
        {
            return null;
        }

        // All three branch kinds run even after an earlier one matched, so every branch is
        // rewritten, and this shared flag turns true if any of them replaced something.
        var processed = false;
        var thenStatements = ProcessBranchStatements(ifNode.Statements, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref processed);
        var elseIfs = BuildElseIfPaths(ifNode.ElseIf, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref processed);
        var elseStatements = ProcessElseBranch(ifNode.Else, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref processed);

        // If nothing matched, the rebuilt branches are discarded and null means the original IF
        // stays.
        if (!processed)
        {
            return null;
        }

        anyProcessed = true;
        return BuildIfStatement(ifNode, thenStatements, elseIfs, elseStatements);
    }


    /// <summary>
    /// Adds a DECLARE statement for a resultset variable to the context.
    /// </summary>
    public static void AddDeclareResultsetVariable(
        TSqlToSnowContext ctx,
        string resultSetVariableName)
    {
        var dataType = Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Table)));

        var declareNode = Sql.LocalVariableDeclare(
            Sql.NameList(
                new List<SqlName> { Sql.SimpleName(resultSetVariableName) }),
            dataType);

        // The list is created on the first declaration, and Add does not look for an existing
        // entry with the same name.
        ctx.ResultSetToReturnDeclaration ??= [];
        ctx.ResultSetToReturnDeclaration.Add(Sql.DeclarationItemWithSemiColon(declareNode));
    }

    private static ISqlStatement[] BuildReplacementStatements(
        TSqlStat node,
        int currentReturnSet,
        bool singleReturnSet)
    {
        var query = node.Stat as ISqlSetQuery;
        // Single mode emits one assignment to ProcedureResultSet. Multi mode emits three
        // statements in order: assign the name, declare the temporary table from the query, and
        // append the name to the array. For example, currentReturnSet 3 uses ProcedureResultSet3.
        if (singleReturnSet)
        {
            return [TSqlToSSReturnResultsetsEmitter.EmitSingleNameAsignment(query, "ProcedureResultSet")];
        }
        else
        {
            var resultsetName = "ProcedureResultSet" + currentReturnSet;
            return
            [
                SqlReturnResultsetsEmitter.EmitTemporalTableNameAsignment(resultsetName),
                SqlReturnResultsetsEmitter.EmitTemporalTableDeclaration(query, resultsetName),
                SqlReturnResultsetsEmitter.EmitTemporalTableArrayAppend(resultsetName),
            ];
        }
    }

    private static SFAst.SfStat BuildIfStatement(
        SqlBaseIf originalIf,
        ISqlStatement[] thenStatements,
        SqlElseIf[] elseIfs,
        ISqlStatement[] processedElseStatements)
    {
        // A null ELSE list means the source had no ELSE clause, and the original Else value is
        // passed through. An ELSE with no statements arrives as an empty array and is rebuilt.
        var processedElse = processedElseStatements is not null
            ? Sql.Else(processedElseStatements)
            : originalIf.Else.Value;

        // The condition expression is reused unchanged; only the branch bodies differ from the
        // source IF.
        return Sf.Stat(Sf.IfStatement(
                originalIf.ConditionalExpression,
                thenStatements,
                elseIfs,
                processedElse),
            semicolon: true);
    }

    private static SqlElseIf[] BuildElseIfPaths(
        Sequence<SqlElseIf> originalElseIfs,
        TSqlToSnowContext ctx,
        int currentReturnSet,
        bool singleReturnSet,
        bool captureDynamicProcedureResult,
        ref bool anyProcessed)
    {
        // A null list yields an IF with no ELSE IF clauses.
        if (originalElseIfs is null)
            return [];

        // One output clause per source clause, in the same order, rebuilt even when its body had
        // no replacement.
        var result = new SqlElseIf[originalElseIfs.Count];

        for (var i = 0; i < originalElseIfs.Count; i++)
        {
            var elseIfClause = originalElseIfs[i];
            var processedStatements = ProcessBranchStatements(
                elseIfClause.Statements,
                ctx,
                currentReturnSet,
                singleReturnSet,
                captureDynamicProcedureResult,
                ref anyProcessed);

            result[i] = Sf.ElseIf(
                Sql.ElseIfStartDefinition(),
                elseIfClause.ConditionalExpression,
                true,
                processedStatements);
        }

        return result;
    }

    private static ISqlStatement[] ProcessElseBranch(
        Option<SqlElse> elseClause,
        TSqlToSnowContext ctx,
        int currentReturnSet,
        bool singleReturnSet,
        bool captureDynamicProcedureResult,
        ref bool anyProcessed)
    {
        // Null, rather than an empty array, is what tells BuildIfStatement to keep the original
        // ELSE.
        if (!elseClause.HasValue)
            return null;

        return ProcessBranchStatements(
            elseClause.Value.Statements,
            ctx,
            currentReturnSet,
            singleReturnSet,
            captureDynamicProcedureResult,
            ref anyProcessed);
    }

    private static ISqlStatement[] ProcessBranchStatements(
        Sequence<ISqlStatement> statements,
        TSqlToSnowContext ctx,
        int currentReturnSet,
        bool singleReturnSet,
        bool captureDynamicProcedureResult,
        ref bool anyProcessed)
    {
        if (statements is null || statements.Count == 0)
            return [];

        var result = new List<ISqlStatement>();

        // One statement may expand into several, such as three in multi mode or a flattened block,
        // so results are appended with AddRange.
        foreach (var statement in statements)
            result.AddRange(ProcessBranchStatement(statement, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref anyProcessed));

        return result.ToArray();
    }

    private static ISqlStatement[] ProcessBranchStatement(
        ISqlStatement statement,
        TSqlToSnowContext ctx,
        int currentReturnSet,
        bool singleReturnSet,
        bool captureDynamicProcedureResult,
        ref bool anyProcessed)
    {
        // Checks run in order and the first match wins: applicable query, captured call,
        // result-producing EXECUTE, compound block, nested IF. Anything else is returned
        // unchanged.
        if (statement is TSqlStat tsqlStat && IsApplicable(tsqlStat, ctx))
        {
            anyProcessed = true;
            return BuildReplacementStatements(tsqlStat, currentReturnSet, singleReturnSet);
        }

        // Captured calls are handled only in single mode; the call is wrapped in a subquery and
        // assigned to ProcedureResultSet.
        if (singleReturnSet &&
            TryGetCapturedCall(statement, ctx, out var capturedCall))
        {
            anyProcessed = true;
            var capturedQuery = Sf.AssignStat(
                Sql.SimpleName("ProcedureResultSet"),
                Sql.SubQuery(capturedCall, true, true));

            return [Sf.Stat(capturedQuery, semicolon: true)];
        }

        if (captureDynamicProcedureResult &&
            TryGetResultProducingExecute(statement, ctx, out var execute))
        {
            anyProcessed = true;
            // The helper takes the index by ref, so it works on a copy; its changes do not flow
            // back to currentReturnSet or to later statements.
            var fromSourceTableIndex = currentReturnSet;
            return TSqlExecuteSpExecuteSqlHelper.TransformExecuteSpExecuteSqlInsideProcedure(
                statement,
                execute,
                ctx,
                singleReturnSet,
                false,
                ref fromSourceTableIndex).ToArray();
        }

        // The block's processed statements replace the block itself and are not wrapped in a new
        // compound statement.
        var compound = GetCompound(statement);
        if (compound is not null)
            return ProcessCompoundBody(compound, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref anyProcessed);

        if (statement is TSqlStat statIf &&
            statIf.Stat is SqlBaseIf baseIf)
        {
            // A nested IF shares the caller's flag, so a replacement inside it also makes the
            // outer IF rebuild. When it returns null, the statement is kept as is.
            var processedNestedIf = BuildProcessedIf(baseIf, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref anyProcessed);
            if (processedNestedIf is not null)
                return [processedNestedIf];
        }

        return [statement];
    }

    private static ISqlStatement[] ProcessCompoundBody(
        SqlCompoundStat compound,
        TSqlToSnowContext ctx,
        int currentReturnSet,
        bool singleReturnSet,
        bool captureDynamicProcedureResult,
        ref bool anyProcessed)
    {
        var result = new List<ISqlStatement>();

        foreach (var statement in compound.Statements)
            result.AddRange(ProcessBranchStatement(statement, ctx, currentReturnSet, singleReturnSet, captureDynamicProcedureResult, ref anyProcessed));

        return result.ToArray();
    }

    /// <summary>
    /// A compound block may appear bare or wrapped in a TSqlStat or SfStat; all three forms are
    /// unwrapped the same way.
    /// </summary>
    private static SqlCompoundStat GetCompound(ISqlStatement statement) => statement switch
    {
        SqlCompoundStat compound => compound,
        TSqlStat tsqlStat when tsqlStat.Stat is SqlCompoundStat compound => compound,
        SFAst.SfStat sfStat when sfStat.Stat is SqlCompoundStat compound => compound,
        _ => null
    };

    /// <summary>
    /// The call is unwrapped from the same three shapes, but it counts only if decorations mark it
    /// as a captured procedure result set.
    /// </summary>
    private static bool TryGetCapturedCall(ISqlStatement statement, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlCall call)
    {
        call = statement switch
        {
            SqlCall capturedCall => capturedCall,
            TSqlStat { Stat: SqlCall capturedCall } => capturedCall,
            SFAst.SfStat { Stat: SqlCall capturedCall } => capturedCall,
            _ => null
        };

        return call is not null && TSqlDecorations.IsCapturedProcedureResultSet(call, ctx.ItemInstance);
    }

    /// <summary>
    /// An EXECUTE counts only when decorations mark it as returning values; a non-null out value
    /// alone is not enough.
    /// </summary>
    private static bool TryGetResultProducingExecute(ISqlStatement statement, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlExecute execute)
    {
        execute = statement switch
        {
            SqlExecute sqlExecute => sqlExecute,
            TSqlStat { Stat: SqlExecute sqlExecute } => sqlExecute,
            SFAst.SfStat { Stat: SqlExecute sqlExecute } => sqlExecute,
            _ => null
        };

        return execute is not null && TSqlDecorations.IsExecuteWithReturnValues(execute, ctx.ItemInstance);
    }

}
