/*
 * Produces output for a compound that failed to parse: an empty JavaScript statement that carries
 * a block comment with the error message and the commented-out source text.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdToJsParsingErrorTransformer : TdBaseParsingErrorTransformer<SqlCompound, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Lowest; }
    }

    protected override Compound GetResultCompound(string ewiMessage, string commentedNode)
    {
        JSEmptyStat empty = Js.EmptyStat();
        // An empty statement is used so that the output holds only the comment and no executable
        // code.
        return NodeCommentsUtils.ApplyBlockCommentToNodeAbove(commentedNode, empty, ewiMessage, false, true);
    }
}
