using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replaces <c>OPEN refcursor FOR query</c> statements of renamed refcursors with Snowflake-compatible statements.
/// </summary>
/// <remarks>
/// <code>
/// OPEN refcursor FOR QUERY;
/// -- becomes:
/// refcursor := (QUERY);
/// LET new_cursor_name CURSOR FOR refcursor;
/// OPEN new_cursor_name;
/// </code>
/// </remarks>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSOpenRefcursorReplacer : MultiReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
{
    private static RSEmit RS => RSEmit.Instance;
    private static PgEmit Pg => PgEmit.Instance;

    /// <summary>
    /// Only applies to <c>OPEN</c> statements of renamed refcursors whose query is a <c>SELECT</c>
    /// or an <c>EXECUTE</c>.
    /// </summary>
    protected override bool IsApplicable(RSStat node, RSToSnowContext context)
    {
        // Only OPEN statements are handled; every other statement in the block is left as it is.
        if (node.Stat is not PgCursorOpen open)
            return false;

        // A refcursor counts as renamed only when its rename decoration is non-empty; without a
        // new name there is nothing to declare or open.
        var renamed = RSDecorations.GetDecorationRenameRefCursor(open.CursorName, context.ItemInstance) != string.Empty;
        // Any other OPEN target is left untouched, because NewNode could not build the assignment
        // for it.
        var supportedOpenTarget = open.ForQueryOrExecute.ForQueryOrExecute is SqlSelect or SqlExecute;
        return renamed && supportedOpenTarget;
    }

    protected override RSStat[] NewNodes(RSStat node, RSToSnowContext ctx)
    {
        var open = (PgCursorOpen)node.Stat;
        // The name is read from the original node, not the one passed in, because another replacer
        // may already have renamed the cursor reference in the current node.
        var originalName = GetOriginalName(ctx);
        var refcursorName = Sql.SimpleName(RSDecorations.GetDecorationRenameRefCursor(originalName, ctx.ItemInstance));
        var stats = new List<ICompound>();

        //add assign statement
        if (open.ForQueryOrExecute.ForQueryOrExecute is SqlSelect select)
        {
            // The assignment keeps the original refcursor name as the variable, so the later
            // cursor declaration can read the query from it.
            var assignRefCursorVar = CreateAssignmentStatement(originalName, select);
            stats.Add(assignRefCursorVar);
        }
        else if (open.ForQueryOrExecute.ForQueryOrExecute is SqlExecute selExecute)
        {
            //When is SqlExecute part of ref_cursor usage?
            // -- query associated to cursor is composed only by a SqlExecute statement.  
            // for example: OPEN ref_cur_name FOR EXECUTE IMMEDIATE 'qry' || ';' || 'sql';
               var executeAssignRefCursorVar =
                CreateAssignmentStatement(originalName, selExecute.Copy(Sql.ExecuteImmediate(), null, ctx));
            // The EXECUTE is copied with an EXECUTE IMMEDIATE keyword so that the query assigned
            // to the refcursor is valid Snowflake dynamic SQL.
            stats.Add(executeAssignRefCursorVar);
        }

        //add cursor declaration
        var cursorDeclaration = CreateCursorDeclare(refcursorName, originalName);
        // The declaration must follow the assignment, because it takes its query from the
        // refcursor variable assigned just above.
        stats.Add(cursorDeclaration);

        //add open statement (based on new cursor sf name)
        var openStats = Sql.OpenStatement(refcursorName);
        // The OPEN comes last and uses the new cursor name, which exists only after the inline
        // declaration.
        stats.Add(openStats);
        
        // Each generated statement is wrapped as an RS statement so that the list can replace the
        // single original statement.
        return stats
            .Select(stat => RS.Stat((ISqlStatement)stat, true))
            .ToArray();
    }

    private static SqlName GetOriginalName(RSToSnowContext context) =>
        ((PgCursorOpen)((RSStat)context.OriginalNode).Stat).CursorName;


    private static PgAssignStat CreateAssignmentStatement(SqlName refcursorName, ISqlQuery QueryOrExecute)
    {
        var vname = Sql.SingleNameExpr(refcursorName.GetName(NameFormat.SimpleQualified));
        var eqToken = Sql.AssignOperator(AssignOperators.Equal);
        // The query is wrapped in a subquery, giving the form refcursor := (QUERY).
        var substmt = Sql.SubQuery(QueryOrExecute, true, true);
        var assignRefCursorVar = Pg.AssignStat(vname, eqToken, substmt);

        return assignRefCursorVar;
    }

    private static SfInlineDeclaration CreateCursorDeclare(SqlSimpleName newCursorName, SqlName refcursorName)
    {
        // The new cursor is declared over the refcursor variable by name, not over the query text.
        var setQ = Sql.CursorSetQueryOrName(refcursorName);
        var cursor = Sf.CursorDeclaration(newCursorName, setQ);
        var cursorDecl = Sf.InlineDeclaration(cursor);
        return cursorDecl;
    }
}
