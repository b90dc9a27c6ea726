using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Rewrites rec.field to its host parameter only when the node has been
/// decorated as a captured record field.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgCapturedRecordFieldReplacer
    : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, PgToSnowContext>
{
    protected override bool IsApplicable(SqlQualifiedNameExpr node, PgToSnowContext context)
    {
        // An empty or missing captured field name means the node was never decorated, so ordinary
        // qualified names stay untouched.
        return !string.IsNullOrEmpty(PgDecorations.GetCapturedRecordField(node, context.ItemInstance));
    }

    protected override SqlExpr NewNode(SqlQualifiedNameExpr node, PgToSnowContext ctx)
    {
        // Applicability already proved the decoration exists, so the conversion can rely on it.
        return PgDecorations.ToCapturedFieldHostParameter(node, ctx.ItemInstance);
    }
}
