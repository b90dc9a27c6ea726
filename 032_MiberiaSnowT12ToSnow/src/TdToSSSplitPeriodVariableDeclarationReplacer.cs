/*
 * Marks a local variable declaration of the T12 PERIOD type with an issue comment when PERIOD is
 * not kept and splitting is switched on, and leaves the declaration itself unchanged. Only the
 * first item of the declaration list is checked, so a list whose first variable has another type
 * does not match. BeforeChildren skips the children, so nodes inside a matched declaration are not
 * visited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSSplitPeriodVariableDeclarationReplacer : TdSingleReplaceAstDelegate<SqlDeclareStatement, SqlStat, T12ToSnowReplacerContext>
{
    private const string Argument = "DECLARE WITH PERIOD DATA TYPE";
    
    public override PriorityLevel SCPriority => PriorityLevel.Lower;

    protected override bool IsApplicable(SqlDeclareStatement node, T12ToSnowReplacerContext context)
    {
        if (node.Value.Value is not SqlDeclarationItemList declarationItemList)
        {
            return false;
        }

        if (declarationItemList.List.First.Item is not SqlLocalVariableDeclare localVariableDeclare)
        {
            return false;
        }

        var dataType = (SqlDataTypeAttribute)localVariableDeclare.DataType;

        // Both flags must agree, PERIOD not used and splitting switched on; otherwise the
        // declaration passes through without a marker.
        if (!context.UsePeriodDatatype && context.PeriodDataTypeShouldBeSplitted && dataType.DataType is TdPeriodType)
        {
            return true;
        }

        return false;
    }

    protected override void BeforeChildren(SqlDeclareStatement node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren();
    }

    protected override SqlStat NewNode(SqlDeclareStatement node, T12ToSnowReplacerContext ctx)
    {
        // The same node is returned, so the replacement only adds the issue comment in front of
        // the declaration.
        var result = node;

        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SameDatatypeSplit, CommentPos.Before, Argument);

        return result;
    }
}
