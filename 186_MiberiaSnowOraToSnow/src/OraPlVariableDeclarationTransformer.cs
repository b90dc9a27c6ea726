/*
 * Turns a PL/SQL variable declaration into a single JavaScript var statement ending in a
 * semicolon, carrying over the declaration's comments and passing a decoration from the translated
 * name to the new declarator.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraPlVariableDeclarationTransformer : OraBaseTransformAstDelegate<OraPlVariableDeclaration, OraToJsContext>
{
    private readonly IdentifierConverter ProceduralIdentifierConverter;

    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

    [ImportingConstructor]
    public OraPlVariableDeclarationTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        => ProceduralIdentifierConverter = proceduralIdentifierConverter;
    
    protected override bool Transform(OraPlVariableDeclaration node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        var leadingComments =
                CommentUtils.CopyNodeComments(
                    node,
                    EmbeddedCommentsBehavior.PreserveAndEmitAllComments);
        // The first child result is the translated variable name. A second result exists only when
        // the declaration has an initial value, so index 1 is read only in that case.
        var variableName = ((JSSingleAccess)postfixResult[0]);
        var jsExpr = node.AssignExpression.HasValue ? ((JSExpr)postfixResult[1]) : null;
        // Without an initializer the declarator gets a null init, producing var x; rather than var
        // x = ...;.
        var initValue = jsExpr is null ? null : Js.VarInit(jsExpr);
        var varInit = Js.VarDeclarator(
                        variableName.Name,
                        initValue);

        var stat = Js.VarStat(
                        VarDeclarationKeyword.Var,
                        new JSVarDecl[] { varInit },
                        semicolon: true);
        result = stat.AddOriginalComments(leadingComments);

        // Runs after the declarator is built, so the decoration on the name access can be passed
        // on to it.
        context.PreserveEwisDecoration(variableName, varInit);
        return true;
    }
}
