/*
 * For each SELECT statement it marks user-table reads and registers SELECT INTO constraint owners.
 * It then counts the statement as a result set of the anonymous block and marks it to declare one,
 * but only when it is a standalone, qualifying select.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

//--suppress Bay.OBa18.Basic.RuleClass: Preprocessor
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSelectPreprocess : BaseSearchAstDelegate<SqlSelect, TSqlPreProcessContext>
{
    protected override void Visit(SqlSelect node, TSqlPreProcessContext ctx)
    {
        TSqlLenFunctionReplacerHelper.MarkReadsUserTable(node, ctx.ItemInstance);
        ctx.NamedConstraintOwners.RegisterSelectInto(node, ctx);
        if (IsSelectInvalidAnonymousBlock(node, ctx))
        {
            return;
        }

        ctx.BlockResultSetCount++;
        TSqlDecorations.MarkShouldDeclareResultset(node, ctx.ItemInstance);
    }

    /// <summary>
    /// The select is rejected when any block condition fails: no anonymous block needed, a parent
    /// other than a script or plain statement, inside a procedure, inside dynamic SQL, or a null
    /// body. The short-circuit means CheckSelectBody never sees a null body.
    /// </summary>
    private bool IsSelectInvalidAnonymousBlock(SqlSelect node, TSqlPreProcessContext ctx) =>
        !(ctx.NeedsAnonymousBlock
          && ctx.Parent is TSqlsStat or TSqlStat
          && !ctx.IsInsideProcedure
          && !ctx.DynamicSqlBlock.IsInside
          && node.SelectBody != null)
        || CheckSelectBody(node);

    /// <summary>
    /// A body that assigns variables or has an INTO clause does not count as a result set.
    /// </summary>
    private bool CheckSelectBody(SqlSelect node) =>
        node.SelectBody.Columns.Any(column => column is TSqlLocalVariableAssignExpression) ||
        node.SelectBody.SelectBodyClauses.Any(x => x is SqlInto);
}
