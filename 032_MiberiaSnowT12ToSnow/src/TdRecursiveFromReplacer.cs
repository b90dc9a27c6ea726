/*
 * Renames self-references inside a recursive view: an identifier whose text matches the context's
 * view name is replaced by a new identifier holding the context's CTE name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("RecursiveViewContract", typeof(IExtensibleAstDelegate))]
public class TdRecursiveFromReplacer
    : TdSingleReplaceAstDelegate<SqlIdent, SqlIdent, RecursiveViewContext>
{

    protected override bool IsApplicable(SqlIdent node, RecursiveViewContext context)
    {
        // Both sides are lower-cased, so the match ignores case: an identifier SALES matches a
        // view named Sales.
        return node.Text.ToLower().Equals(context.ViewName.ToLower());
    }

    protected override SqlIdent NewNode(SqlIdent node, RecursiveViewContext ctx)
    {
        return SqlEmit.Instance.Ident(ctx.CteName);
    }
}
