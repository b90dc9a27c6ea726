/*
 * Replaces a PL/SQL cursor attribute that the Oracle binding manager marks as a binding, and that
 * is not forbidden from binding, with a bound placeholder. It appends to the context's bindings a
 * JavaScript member access built from the upper-cased node text and the upper-cased attribute
 * keyword.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPlSqlCursorAttributeBindingReplacer : SingleReplaceAstDelegate<OraPlSqlCursorAttribute, SqlExpr, OraEmbeddedStatementContext>
{
    protected override bool IsApplicable(OraPlSqlCursorAttribute node, OraEmbeddedStatementContext context)
    {
        // Missing dependencies are recorded before the binding test, so they accumulate even for
        // nodes that are not replaced. The OR-assignment never clears an earlier true.
        context.StatementHasMissingDependencies |= OraBindingManager.Instance.HasMissingDependencies(node, context.ItemInstance);
        return OraBindingManager.Instance.IsBinding(node, context.ItemInstance) && !OraBindingManager.Instance.MustNotBeBinded(node, context.ItemInstance);
    }

    protected override SqlExpr NewNode(OraPlSqlCursorAttribute node, OraEmbeddedStatementContext ctx)
    {
        var attribute = GetKeyword(node);
        var cursorAccess = Js.ExprMemberAccess(
            Js.SingleAccess(node.Sql.Text.ToUpper()),
            attribute.ToUpper());
        // Unlike the function-call replacer, this appends to the existing binding list instead of
        // replacing it, so the list must already exist here.
        ctx.Bindings.Add(cursorAccess);
        var bindingsTransformer = BindingTransformer.Instance;
        return bindingsTransformer.EmitBindedExpression();
    }

    private string GetKeyword(OraPlSqlCursorAttribute node)
    {
        // Attribute kinds other than the boolean and numeric ones yield an empty string.
        var attribute = node switch
        {
            OraPlSqlPercentBoolean percentBoolean => percentBoolean.Keyword.Text,
            OraPlSqlPercentNumeric percentNumeric => percentNumeric.Keyword.Text,
            _ => string.Empty
        };
        return attribute;
    }
}
