/*
 * Converts SQL names into JavaScript identifier or property-name nodes by handing
 * IdentifierConverter.TransformNameToAtom a node factory; the factory receives the converted name
 * text and its comments.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public static class JSNameEmitterUtils
{
    private static readonly JSEmit Js = JSEmit.Instance;

    public static JSIdent TransformNameToJSIdent(this IdentifierConverter identConverter, ISqlName name, IEwiProcessorContext ctx)
        => identConverter.TransformNameToAtom<JSIdent>(name, ctx, Js.Ident);

    public static JSPropertyName TransformNameToJSPropertyName(this IdentifierConverter identConverter, ISqlName name, IEwiProcessorContext ctx)
        => identConverter.TransformNameToAtom<JSPropertyName>(name, ctx, EmitPropertyName);

    /// <summary>
    /// The text is wrapped as an identifier-kind property name so the comments stay attached to the
    /// new node.
    /// </summary>
    private static JSPropertyName EmitPropertyName(string newIdent, Comments comments)
        => Js.PropertyName(PropertyNameValue.Identifier(newIdent), comments: comments);
}
