/*
 * Emits a JavaScript member access for a qualified SQL name such as a.b. Both parts are formatted
 * by GetName and ProcessIdentifier, and the left part is looked up in the symbol table. The result
 * is left.member, with the left part as a plain identifier access.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.SymbolTable.Interfaces;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdExprMemberAccessTransformer : IdentifierBaseTransformAstDelegate<SqlQualifiedNameExpr, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlQualifiedNameExpr node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var left = ProcessIdentifier(node.Left.GetName(NameFormat.UpperCasedPrefixQuoted));
            var memberAccess = ProcessIdentifier(node.Right.GetName(NameFormat.UpperCasedPrefixQuoted));

            var varKey = SqlSymbolKeyFactory.Instance.CreateKey(left);
            // When the prefix resolves to a T12 for-loop variable, both parts are upper-cased, so
            // rec and col are emitted as REC.COL.
            if (ctx.SymbolResolver.GetSymbol(varKey) is ITdForLoopVariableSymbol)
            {
                left = left.ToUpper();
                memberAccess = memberAccess.ToUpper();
            }


            var exprMemberAccess = JSEmit.Instance.ExprMemberAccess(JSEmit.Instance.SingleAccess(left), memberAccess);

            TargetUtils.Add(target, exprMemberAccess);
        }
    }
}
