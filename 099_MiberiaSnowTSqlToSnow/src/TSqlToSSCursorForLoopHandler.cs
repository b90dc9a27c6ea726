/*
 * Turns a T-SQL WHILE loop that has recorded cursor-for-loop info into a Snowflake Scripting FOR
 * record IN cursor loop, but only when migrating to Snowflake Scripting. While the loop's children
 * are visited, BeforeChildren and AfterChildren raise and then lower the context's LoopCounter.
 * ReplaceNode builds the body and guards it with TSqlSnowScriptBranchGuard. It wraps the result in
 * the FOR statement, marks it with an issue decoration, and can add a CLOSE of the cursor after
 * it.
 */
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSCursorForLoopHandler : TSqlStatHandler
{
    /// <summary>
    /// Prepended only when looking up the local variable symbol; the assignment target uses the
    /// bare name from the loop info.
    /// </summary>
    private const string VariablePrefix = "@";

    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        if (context.ShouldMigrateToSnowScript &&
            node.Stat is SqlWhile whileNode)
        {
            // Applies only when loop info was recorded for this WHILE under the current item
            // instance.
            return TSqlDecorations.GetCursorForLoopInfo(whileNode, context.ItemInstance) != null;
        }
        return false;
    }

    public override void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
    {
        // Kept balanced with the decrement in AfterChildren, so the counter tracks how many such
        // loops enclose the children being visited.
        context.LoopCounter++;
    }

    public override void AfterChildren(TSqlStat node, TSqlToSnowContext context)
    {
        context.LoopCounter--;
    }

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        var whileNode = (SqlWhile)node.Stat;
        // The null-forgiving operator relies on IsApplicable having found info for this same loop.
        var info = TSqlDecorations.GetCursorForLoopInfo(whileNode, ctx.ItemInstance)!;

        var body = BuildForLoopBody(whileNode, info, ctx);
        var guardedBody = TSqlSnowScriptBranchGuard.GuardStatements(body, ctx);

        var cursorRef = Sql.SimpleName(info.CursorName);
        var recordRef = Sql.SimpleName(info.RecordName);
        // The record name becomes the FOR loop variable, and the cursor is the iteration source;
        // end_ asks for the closing END of the DO body.
        var forStatement = Sql.ForStatement(
            AsInKeyword.In,
            Sf.ForCursorBody(cursorRef),
            Sql.ForDoLoopBody(guardedBody, end_: true),
            Sql.NameList(new SqlName[] { recordRef }));

        ewiProcessor?.AddEwiDecoration(forStatement, ctx,
            IssueName.SSCCursorForLoopSubstituted);

        // When the source closed the cursor right after the loop, a CLOSE of the same cursor
        // follows the FOR; otherwise only the FOR is returned.
        if (info.SourceClosesCursorImmediatelyAfterLoop)
        {
            result =
            [
                Sf.Stat(forStatement, true),
                Sf.Stat(Sql.CloseStatement(Sql.CloseStatementName(cursorRef)), true)
            ];
            return true;
        }

        result = [Sf.Stat(forStatement, true)];
        return true;
    }

    /// <summary>
    /// Builds the FOR loop body: the per-iteration assignments copying each fetched column
    /// into its variable, the key assignments recorded for the loop, then the original loop body.
    /// </summary>
    private static Sequence<ISqlStatement> BuildForLoopBody(SqlWhile whileNode, CursorForLoopInfo info, TSqlToSnowContext ctx)
    {
        var statements = new List<ISqlStatement>();
        AddVariableAssignments(statements, info, ctx);
        AddKeyAssignments(statements, whileNode, info, ctx);

        if (whileNode.Body?.Statements != null)
        {
            foreach (ISqlStatement statement in whileNode.Body.Statements)
            {
                // Statements already rewritten to empty queries are left out of the loop body.
                if (IsEmptyOrRemovedStatement(statement))
                {
                    continue;
                }
                statements.Add(statement);
            }
        }
        return statements.ToArray();
    }

    private static void AddVariableAssignments(List<ISqlStatement> statements, CursorForLoopInfo info, TSqlToSnowContext ctx)
    {
        ISqlCursorDeclareSymbol? cursorSymbol = ctx.SymbolResolver.GetSymbol<ISqlCursorDeclareSymbol>(info.CursorName);
        Miberia.Common.SymbolTable.Interfaces.IScope? queryScope = cursorSymbol?.Query;

        // Variables and columns are paired by position, and the extras on the longer list are
        // dropped. For example, 3 FETCH INTO variables and 2 selected columns give two
        // assignments.
        int count = System.Math.Min(info.FetchIntoVariables.Count, info.SelectColumnNames.Count);
        for (int index = 0; index < count; index++)
        {
            string variable = info.FetchIntoVariables[index];
            string column = info.SelectColumnNames[index];
            SqlExpr value = RecordField(info, column);

            // The column type comes from the cursor's query scope. It falls back to default when
            // the cursor symbol, its scope or the column symbol is missing. The variable type on
            // the next line falls back the same way.
            SqlSymbolType columnType = (queryScope?.GetSymbol(ctx.SymbolResolver.KeyFactory.CreateKey(column)) as IColumnSymbol)?.Type ?? default;
            SqlSymbolType variableType = ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(VariablePrefix + variable)?.Type ?? default;
            // Both types are passed so the record field is wrapped as needed before being stored
            // into the variable.
            value = TSqlCharacterStoreTruncation.WrapStoredValue(value, columnType, variableType);

            var assignStat = Sf.AssignStat(Sql.SimpleName(variable), value);
            statements.Add(Sf.Stat(assignStat, true));
        }
    }

    private static void AddKeyAssignments(List<ISqlStatement> statements, SqlWhile whileNode, CursorForLoopInfo info, TSqlToSnowContext ctx)
    {
        IReadOnlyList<string> keyAssignments = TSqlDecorations.GetCursorForLoopKeyAssignments(whileNode, ctx.ItemInstance);
        // Entries come in field, variable pairs, so the index steps by 2. With 5 entries, indices
        // 0 and 2 give two assignments, and the unpaired last entry is skipped.
        for (int index = 0; index + 1 < keyAssignments.Count; index += 2)
        {
            string @field = keyAssignments[index];
            string variable = keyAssignments[index + 1];

            SqlExpr value = RecordField(info, @field);
            var assignStat = Sf.AssignStat(Sql.SimpleName(variable), value);
            statements.Add(Sf.Stat(assignStat, true));
        }
    }

    private static SqlExpr RecordField(CursorForLoopInfo info, string field)
    {
        // Builds record.field, reading the current row's column through the FOR loop variable.
        return Sql.QualifiedNameExpr(Sql.SingleNameExpr(info.RecordName), Sql.SingleNameExpr(field));
    }

    private static bool IsEmptyOrRemovedStatement(ISqlStatement statement)
    {
        if (statement is SfEmptyQuery)
        {
            return true;
        }
        // Also catches an empty query inside a termination wrapper.
        return statement is ISqlStatementWithTermination term && term.GetStatement() is SfEmptyQuery;
    }
}
