/*
 * Inside a dynamic SQL block, flags the context when a SELECT's first column assigns to an @-named
 * local variable; the execute scope rule reads this flag on exit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicSqlSelectAssignmentPreprocess : BaseSearchAstDelegate<SqlSelect, TSqlPreProcessContext>
{
    protected override void Visit(SqlSelect node, TSqlPreProcessContext ctx)
    {
        if (ctx.DynamicSqlBlock.IsInside
            && node.SelectBody.Columns.Count > 0)
        {
            var firstColumn = node.SelectBody.Columns.First;
            // Only the first column is checked, so SELECT @x = col sets the flag but a select
            // whose assignment is not first does not.
            if (firstColumn is TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr }) {
                ctx.MarkDynamicSqlSelectAssignmentSeen();
            }
        }
    }
}
