/*
 * Tracks the function definition being preprocessed on the context's parametrizable object name
 * stack. The name is pushed before the embedded context is visited and popped after the children.
 * While the children are visited, the top of the stack is the innermost function definition.
 */
namespace Miberia.Snow.OraToSnow;

using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.Snow.Constants;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraPackageFunctionBinding : EmbeddedContext<OraPlFunctionDefinition, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override void VisitEmbeddedContext(OraPlFunctionDefinition node, OraPreprocessContext ctx)
    {
        ctx.ParametrizableObjectName.Push(node.GetName().GetName());
        base.VisitEmbeddedContext(node, ctx);
    }

    protected override void AfterChildren(OraPlFunctionDefinition node, OraPreprocessContext ctx)
    {
        // The count check skips the pop when the stack is already empty.
        if (ctx.ParametrizableObjectName.Count > 0)
        {
            ctx.ParametrizableObjectName.Pop();
        }
        base.AfterChildren(node, ctx);
    }
}
