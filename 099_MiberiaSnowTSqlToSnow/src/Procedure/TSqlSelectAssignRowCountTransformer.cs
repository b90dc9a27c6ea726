/*
 * Turns a T-SQL `SELECT @var = @@ROWCOUNT` into a JavaScript assignment from ROW_COUNT.
 * IsApplicable accepts only a select with exactly one column that assigns an @@ROWCOUNT reference
 * to a local variable, and Transform relies on that shape when it casts the first column.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSelectAssignRowCountTransformer: TSqlBaseTransformer<SqlSelect, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSelect delegator, TSqlToJSContext context)
    {
        return HasRowCount(delegator);
    }

    protected override void Transform(SqlSelect node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // The cast holds for any node IsApplicable accepted, since HasRowCount checked that the
        // single column is a local-variable assignment.
        var name = Miberia.Snow.Common.CommonUtils.GetExprName(((TSqlLocalVariableAssignExpression)node.SelectBody.Columns.First).Variable);
        // Example: @RowsDone becomes ROWSDONE; Replace drops every @ in the name, not only the
        // leading one.
        name = name.Replace("@", string.Empty).ToUpper();
        var jsStat = Js.ExpressionStat(
            Js.Assign(
                Js.SingleAccess(name),
                AsgOperator.Assign,
                Js.SingleAccess("ROW_COUNT")));
        target.Add(jsStat);
        node.MarkTransformation(ctx, AssessmentStatus.Migrated);
    }

    private bool HasRowCount(SqlSelect delegator)
    {
        // SelectBody must be non-null with exactly one column, and that column must assign an
        // @-name expression; any other shape falls through to false.
        if (delegator.SelectBody is { Columns.Count: 1}
            && delegator.SelectBody.Columns.First is TSqlLocalVariableAssignExpression
                {
                    Expression: TSqlAtNameExpr atName
                } )
        {
            // The comparison ignores case, matching how T-SQL treats @@ROWCOUNT.
            return atName.GetName(NameFormat.FullyQualified).ToUpperInvariant().Equals("@@ROWCOUNT");
        }

        return false;
    }
}
