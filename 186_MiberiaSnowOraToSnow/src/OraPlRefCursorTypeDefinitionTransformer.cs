/*
 * Turns an Oracle REF CURSOR type definition into a JavaScript class that extends the CURSOR
 * helper. Its constructor calls super(undefined, undefined, true). Transform registers the CURSOR
 * helper generator so the base class is available. It names the class through the procedural
 * identifier converter and reattaches the definition's comments to the emitted class.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraPlRefCursorTypeDefinitionTransformer : OraBaseTransformAstDelegate<OraPlRefCursorTypeDefinition, OraToJsContext>
{
    private readonly IdentifierConverter ProceduralIdentifierConverter;

    /// <summary>
    /// Fallback node used as this delegate's default value.
    /// </summary>
    protected override ICompound DefaultValue => Js.Class((JSIdent)"ERRORNAME");

    [ImportingConstructor]
    public OraPlRefCursorTypeDefinitionTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    {
        ProceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    protected override bool Transform(OraPlRefCursorTypeDefinition node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        // Comments are pruned from the node through ref here and put back on the class at the end,
        // so they are emitted once.
        var comments = CommentUtils.ExtractAndPruneComments(ref node);

        var undefinedExpression = Js.SingleAccess("undefined");

        // Registered under "CURSOR", the same name the class extends below.
        context.HelpersManager.AddHelperGenerator<OraToJsContext>("CURSOR", OraCursorHelperGenerator.Instance.GetCursorHelper);

        var className = JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter, node.TypeName, context);

        var methodRes = Js
            .Method((JSIdent)"constructor",
            body: Js.Block(Js.ExpressionStat(Js.Call(Js.Super(), undefinedExpression, undefinedExpression, Js.Literal(true)), semicolon: true)),
            semicolon: true);

        var classRes = Js
            .Class(className, Js.Extends(Js.SingleAccess("CURSOR")), Js.ClassBody(methodRes));

        result = NodeCommentsUtils.CommentAsJs(comments, classRes);

        // Returning true marks the node as transformed, with result holding the commented class.
        return true;
    }
}
