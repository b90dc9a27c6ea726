/*
 * Replaces an Oracle ALTER TYPE statement that has an attribute snapshot with an empty Snowflake
 * query, so the statement yields no output and its children are never visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.OraToSnow.OraDecorations;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAlterTypeAttributeTranslationReplacer
    : OraTopLevelObjectReplaceAstDelegate<SqlAlterTypeStatement, SfEmptyQuery>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Applies only when the statement has an attribute snapshot for the current item instance.
    /// </summary>
    protected override bool IsApplicable(SqlAlterTypeStatement node, OraToSnowContext context) =>
        node.GetAlterTypeAttributeSnapshot(context.ItemInstance) != null;

    protected override bool ReplaceTopLevel(
        SqlAlterTypeStatement node, OraToSnowContext ctx,
        out SfEmptyQuery result
    )
    {
        // Always succeeds with an empty query.
        result = Sf.EmptyQuery();
        return true;
    }

    protected override void BeforeChildren(SqlAlterTypeStatement node, OraToSnowContext ctx)

    {
        // The whole statement is dropped, so its children need no translation.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }
}
