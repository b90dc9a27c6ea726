/*
 * Stateless helpers for rewriting an @-prefixed name expression: they choose the original node
 * from the context, test a decoration on the original or current node, decide from the parent
 * chain whether an enclosing SQL statement reads the value, find the table made by an earlier
 * SELECT INTO, and build a COUNT(*) subquery over that table. Marked and LoadedTable take the
 * source and current node, such as the pair SourceOf yields, and consult the source first.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

public static class TSqlRowCountReplacement
{
    private const string AllColumns = "*";

    public static bool Marked(
            TSqlAtNameExpr source,
            TSqlAtNameExpr node,
            IDecorable instance,
            Func<TSqlAtNameExpr, IDecorable, bool> marked)
        => marked(source, instance) || marked(node, instance);

    /// <summary>
    /// Falls back to the node itself when the original is absent or of another type.
    /// </summary>
    public static TSqlAtNameExpr SourceOf(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        => ctx.OriginalNode is TSqlAtNameExpr source ? source : node;

    public static bool IsReadBySqlStatement(TSqlToSnowContext ctx)
    {
        // The answer can be true only inside a procedure, and never in embedded procedural blocks,
        // table-valued functions or inline UDF bodies.
        if (ctx is not { IsInsideProcedure: true, IsEmbeddedInProceduralBlock: false, IsInTableValuedFunction: false, ShouldEmitInlineSqlUdfBody: false })
        {
            return false;
        }

        if (ctx.GetParents().HasOfType<SqlCursorDeclare>(ctx)
            || ctx.GetParents().HasOfType<SqlDynamicSqlBlockExpr>(ctx))
        {
            return false;
        }

        // The first parent that is a statement, a control-flow node, a SELECT or a DML node
        // decides the answer; other parent kinds are skipped.
        foreach (var parent in ctx.GetParents())
        {
            SqlSelectBody? selectBody;
            switch (parent)
            {
                case TSqlStat:
                case SqlBaseIf:
                case SqlWhile:
                case SqlCompoundStat:
                case TSqlRoutineBody:
                    return false;
                case SqlSelect select:
                    selectBody = select.SelectBody;
                    break;
                case ISqlDml:
                    return true;
                default:
                    continue;
            }

            // A SELECT counts as reading the value unless it is an exact assignment equivalent
            // with no WHERE clause.
            return !TSqlSelectAssignmentIntoSupport.IsExactAssignmentEquivalent(selectBody)
                || selectBody.WhereClause is not null;
        }

        return false;
    }

    public static string? LoadedTable(TSqlAtNameExpr source, TSqlAtNameExpr node, TSqlToSnowContext ctx)
        => TSqlRowCountAfterSelectIntoDecorations.GetCreatedTableFullName(source, ctx.ItemInstance)
            ?? TSqlRowCountAfterSelectIntoDecorations.GetCreatedTableFullName(node, ctx.ItemInstance);

    /// <summary>
    /// Treats the table string as one identifier, so "T1" gives SELECT COUNT(*) FROM T1 wrapped as
    /// a subquery.
    /// </summary>
    public static SqlExpr CountRows(string table)
    {
        var emit = SqlEmit.Instance;
        var countFunction = emit.FunctionExpr(
            emit.SingleNameExpr((SqlIdent)"COUNT"),
            emit.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                emit.Argument(emit.SingleNameExpr((SqlIdent)AllColumns)))));
        var table1 = emit.TableOrQueryFactor(emit.SimpleName((SqlIdent)table));
        var from = emit.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(table1));
        var body = emit.SelectBody(default, Sequence.Create<SqlExpr, SqlComma>(countFunction), Sequence.Create<SqlSelectBodyClause>(from));
        var select = emit.Select(body, null, null, null);
        return emit.SubQuery(select, true, true);
    }
}
