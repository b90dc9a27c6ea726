using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// For an OPEN of a cursor declared from dynamic query text, emits a result set over the
/// executed text, a cursor over that result set, and the OPEN of the cursor:
///   DECLARE <result set> RESULTSET := (EXECUTE IMMEDIATE <text variable>);
///   DECLARE <cursor> CURSOR FOR <result set>;
///   OPEN <cursor>;
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSDynamicCursorOpenHandler : TSqlStatHandler
{
    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript
            && context.IsInsideProceduralObject
            && node.Stat is TSqlOpen open
            && TSqlDecorations.GetDynamicCursorDeclaration(open, context.ItemInstance) is not null;
    }

    protected override SqlStat[]? NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        // The declaration is read from the original OPEN; if none is found, null leaves the node
        // as it is.
        if (ctx.OriginalNode is not TSqlStat originalStat ||
            originalStat.Stat is not TSqlOpen originalOpen)
        {
            return null;
        }

        string? cursorName = TSqlDecorations.GetDynamicCursorDeclaration(originalOpen, ctx.ItemInstance);
        if (cursorName is null)
        {
            return null;
        }

        SqlSimpleName cursorIdentifier = Sql.SimpleName(cursorName);
        SqlSimpleName resultSetIdentifier = Sql.SimpleName(
            TSqlDynamicCursorDeclarationRecognizer.GetResultSetVariableName(cursorName));

        SqlExpr sqlTextReference = TSqlDynamicCursorText.Reference(
            TSqlDynamicCursorDeclarationRecognizer.GetTextVariableName(cursorName));

        var executeStatement = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(sqlTextReference));

        // The result set is declared before the cursor, because the cursor declaration refers to
        // it by name.
        var resultSetDeclaration = Sf.Stat(Sf.InlineDeclaration(Sf.ResultsetDeclaration(
            resultSetIdentifier,
            Sf.ColonAssign(),
            Sql.NestedQuery(executeStatement))));

        var cursorDeclaration = Sf.Stat(Sf.InlineDeclaration(Sf.CursorDeclaration(
            cursorIdentifier,
            Sql.CursorSetQueryOrName(resultSetIdentifier))));

        // This warns that a row count taken from this cursor counts every row of the result set.
        ewiProcessor?.AddEwiDecoration(cursorDeclaration, ctx, IssueName.SSCCursorRowCountSelectCountsAllRows);

        return [resultSetDeclaration, cursorDeclaration, Sf.Stat(Sql.OpenStatement(cursorIdentifier))];
    }
}
