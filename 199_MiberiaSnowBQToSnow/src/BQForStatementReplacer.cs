/*
 * Rewrites a BigQuery FOR ... IN (query) loop into a Snowflake cursor declaration followed by a
 * FOR loop over that cursor. The cursor name joins the loop variable, a suffix and a context
 * counter that is raised for each loop, so repeated loop variables get different cursors. When the
 * query is not a set query, the node is returned unchanged and ReplaceScope reports no
 * replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQForStatementReplacer : ScopeReplaceAstDelegate<SqlForStatement, SqlStat, BQToSnowContext>
{
    private const string CursorSuffix = "_CURSOR";

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
    public override bool AutoPreserveComments => false;

    protected override bool IsApplicable(SqlForStatement node, BQToSnowContext context)
        => node.ForBody is SqlForQueryBody;

    protected override bool ReplaceScope(SqlForStatement node, BQToSnowContext ctx, out SqlStat result)
    {
        // Transform for statement
        result = TransformForStatement(node, ctx);
        // Reference comparison: getting the same node back means no rewrite was done.
        return result != node;
    }

    private SqlStat TransformForStatement(SqlForStatement node, BQToSnowContext ctx)
    {
        var body = (SqlForQueryBody)node.ForBody;
        var forLoopBody = (SqlForDoLoopBody)node.LoopBody;

        // Create a new cursor name
        string cursorName = node.NameList.Names.First.GetName(NameFormat.Simple) + CursorSuffix + "_" + ++ctx.ForCursorCounter;

        // The counter was already raised while building the name, for example row_CURSOR_3 when it
        // stood at 2. It stays raised even when this method returns the node unchanged.
        ISqlSetQuery cursorQuery = QueryAsSetQuery(body.CursorSpecification);
        if (cursorQuery == null)
            return node;

        /* Declare a cursor for the SELECT statement */
        SfStat cursorDeclaration = Sf.Stat(Sf.InlineDeclaration(
            Sf.CursorDeclaration(
                Sql.SimpleName(cursorName),
                Sql.CursorSetQueryOrName(new Choice<ISqlQuery, SqlName>(cursorQuery)),
                null)));

        // -- Build the FOR loop with the existing cursor --
        var forStatement = node.Copy(
            null,
            null,
            Sf.ForCursorBody(Sql.SimpleName(cursorName)),
            forLoopBody,
            ctx);

        // Declaration and loop are joined into one statement, so the cursor is declared directly
        // before the loop that reads it.
        return Sf.ForWithDeclarationStat(cursorDeclaration, forStatement);
    }

    private ISqlSetQuery QueryAsSetQuery(ISqlStatement query)
    {
        // Any statement that is not a set query yields null.
        if (query is not ISqlSetQuery result)
            return null;
        return result;
    }
}
