/*
 * Rewrites a top-level data insertion query that has an INTO clause with one table target into a
 * CREATE TABLE ... IF NOT EXISTS whose contents come from the query as a subquery. IsApplicable
 * reads the INTO clause and stores it in the local context struct. ReplaceTopLevel then uses it
 * for the table name and scope. Comments are cut from the query before it is wrapped and are put
 * back on the new node. CreateTableScope chooses a temporary scope from an explicit TEMP or
 * TEMPORARY option, or else from a '#' prefix on the table name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgSelectIntoReplacer : TopLevelQueryReplaceAstDelegate<ISqlDataInsertionQuery, SqlCreateTable, PgToSnowContext, PgSelectIntoTableLocalCtx>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(ISqlDataInsertionQuery node, PgToSnowContext context, out PgSelectIntoTableLocalCtx localCtx)
    {
        var result = node.TryGetIntoClause(out var intoClause);

        // localCtx must be set on every path because it is an out parameter, so it is filled
        // before the early return.
        localCtx = new PgSelectIntoTableLocalCtx
        {
            Into = intoClause
        };

        if (!result)
        {
            return false;
        }

        // Queries with several targets are rejected, and so are those inserting into a variable or
        // parameter and those whose parent is itself a data insertion query.
        return
            intoClause.HasOneTarget() &&
            !intoClause.IsInsertingIntoVariableOrParameter(context.SymbolResolver) &&
            context.Parent is not ISqlDataInsertionQuery;
    }

    protected override bool ReplaceTopLevel(
        ISqlDataInsertionQuery node,
        PgToSnowContext ctx,
        ref PgSelectIntoTableLocalCtx localCtx,
        out SqlCreateTable result)
    {
        // subQueryCopy is passed by ref so CutNodeComments can give back the node without its
        // comments; the comments are held in commentsCache and restored at the end.
        Compound subQueryCopy = (Compound)node;

        var commentsCache = CommentUtils.CutNodeComments(ref subQueryCopy, EmbeddedCommentsBehavior.All, copyTracker: null);

        var subQueryClause = Sql.AsSubqueryClause(
            Sql.SubQuery((ISqlQuery)subQueryCopy));

        // IsApplicable already required exactly one target, so this yields that target's name.
        var targetTable = localCtx.Into.GetTargets().FirstOrDefault();

        // orReplace is null and IF NOT EXISTS is added, so an existing table of that name is kept,
        // not replaced.
        var createTableStart = Sql.CreateTableStart(
            orReplace: null,
            CreateTableScope(localCtx.Into, targetTable),
            Sql.IfNotExists());

        result = Sql.CreateTable(
            createTableStart,
            ctx.GetNewName(Sql.SimpleName(targetTable)),
            propertiesOptions: null,
            tableContentsSource: subQueryClause,
            createTableOptions: null);

        result = result.AddOriginalComments(commentsCache, ctx);

        return true;
    }
    
    private SqlTableScope? CreateTableScope(SqlInto intoClause, string targetTable)
    {
        // For example, both #tmp and "#tmp" count as temporary names.
        var isTempTable = targetTable.StartsWith('#') || targetTable.StartsWith("\"#");

        // Only a Pg INTO clause whose TableOptions has a value can give an explicit scope; all
        // other clauses fall back to the name check.
        if (intoClause is not Miberia.Pg.Sql.Ast.PgIntoClause { TableOptions.Value: { } pgScopeTransaction })
        {
            return isTempTable ? Sql.TemporaryScope(TempOrTemporaryKeyword.Temp) : null;
        }

        // The option text is upper-cased, so temp and Temporary also match; any other text maps to
        // null.
        var temporaryScope = pgScopeTransaction.Text.ToUpper() switch
        {
            "TEMP" => TempOrTemporaryKeyword.Temp,
            "TEMPORARY" => TempOrTemporaryKeyword.Temporary,
            _ => (TempOrTemporaryKeyword?)null,
        };

        if (temporaryScope.HasValue)
        {
            return Sql.TemporaryScope(temporaryScope.Value);
        }

        // An unrecognised option still gives TEMP when the name starts with '#'.
        return isTempTable ? Sql.TemporaryScope(TempOrTemporaryKeyword.Temp) : null;
    }
}

/// <summary>
/// Carries the INTO clause found by IsApplicable over to ReplaceTopLevel.
/// </summary>
public struct PgSelectIntoTableLocalCtx
{
    public SqlInto Into { get; init; }
}
