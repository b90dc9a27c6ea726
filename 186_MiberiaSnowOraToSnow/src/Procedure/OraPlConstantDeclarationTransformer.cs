/*
 * Turns a PL/SQL constant declaration into a JavaScript let statement. Transform reads the
 * translated name from the first postfix child and the initializer from the last. It joins them in
 * a variable declarator, carries issue decorations over from the name to the declarator, and
 * reattaches the node's original comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlConstantDeclarationTransformer : OraBaseTransformAstDelegate<OraPlConstantDeclaration, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        [ImportingConstructor]
        public OraPlConstantDeclarationTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        [SuppressMessage("Style", "IDE0090:Usar 'new(...)'", Justification = "<pendiente>")]
        protected override bool Transform(OraPlConstantDeclaration node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var keyvalues = node.CopyNodeComments();
            // Both casts assume the children come name first and initializer last; any other shape
            // throws InvalidCastException. OraPlDefaultExprAssignTransformer produces a JSVarInit
            // of the kind expected here.
            var nameSingleAccess = (JSSingleAccess)postfixResult[0];
            var initAccess = (JSVarInit)postfixResult[postfixResult.Count - 1];
            var variableDeclarator = Js.VarDeclarator(nameSingleAccess.Name, initAccess);
            context.PreserveEwisDecoration(nameSingleAccess, variableDeclarator);

            result = Js.VarStat(VarDeclarationKeyword.Let, variableDeclarator).AddOriginalComments(keyvalues);
            return true;
        }
    }
}
