using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Comments out inline <c>CHECK (column_name IS JSON FORMAT OSON)</c> column
/// constraints, adding an EWI unless the constraint is already disabled.
/// The condition is recognized through
/// <c>OraOsonCheckCondition.IsOsonJsonCheck</c>.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraOsonCheckInlineConstraintReplacer
    : OraSingleReplaceAstDelegate<OraColumnInlineConstraint, OraColumnInlineConstraint, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool IsApplicable(OraColumnInlineConstraint node, OraToSnowContext context)
    {
        return node.ColumnConstraint is SqlCheckColumnConstraint { Body.HasValue: true } checkConstraint
            && OraOsonCheckCondition.IsOsonJsonCheck(checkConstraint.Body.Value.SeachCondition);
    }

    protected override void BeforeChildren(OraColumnInlineConstraint node, OraToSnowContext ctx)
    {
        // The base hook still runs before the subtree is pruned.
        base.BeforeChildren(node, ctx);
        // The check body's expression can mention `IS JSON FORMAT OSON`; don't
        // walk inside the already-removed constraint.
        ctx.Visitor.SkipChildren();
    }

    protected override OraColumnInlineConstraint NewNode(OraColumnInlineConstraint node, OraToSnowContext ctx)
    {
        // A disabled constraint had no effect in Oracle, so it is commented out without an EWI.
        if (!OraDecorations.GetIsConstraintDisabled(node, ctx.ItemInstance))
        {
            string[] ewiParameters = { OraOsonCheckCondition.RemovedClauseLabel };
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OR0253_OSON_FORMAT_NOT_SUPPORTED, CommentPos.Left, ewiParameters);
        }

        // The node is commented out in the output rather than removed, so the original check
        // remains visible in the migrated code.
        PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        return node;
    }
}
