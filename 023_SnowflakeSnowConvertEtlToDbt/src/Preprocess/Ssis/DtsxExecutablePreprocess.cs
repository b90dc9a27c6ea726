/*
 * Brackets the children of each control-flow executable with a push and a pop on the context.
 * Afterwards it decorates the executable with the variables its children reported as modified, if
 * there are any.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Ssis;

using Constants;
using Context;
using Delegates;
using Dtsx.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Linq;

[Export("SsisPreprocess", typeof(IExtensibleAstDelegate))]
public class DtsxExecutablePreprocess : EtlPreprocessDelegate<DtsxControlFlowExecutable, SsisPreprocessContext>
{
    protected override void BeforeChildren(DtsxControlFlowExecutable node, SsisPreprocessContext ctx)
    {
        ctx.PushCurrentExecutable(node);
    }

    protected override void AfterChildren(DtsxControlFlowExecutable node, SsisPreprocessContext ctx)
    {
        // Copied before popping because the pop clears the set; names recorded before a nested
        // executable's push are cleared by that push.
        var modifiedVariables = ctx.GetModifiedVariables().ToArray();
        _ = ctx.PopCurrentExecutable();
        
        if (modifiedVariables.Length > 0)
        { 
            EtlDecorations.SetModifiedVariablesDecoration(node, ctx.ItemInstance, modifiedVariables);
        }
    }
}
