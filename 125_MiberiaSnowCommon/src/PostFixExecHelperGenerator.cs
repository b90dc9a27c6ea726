/*
 * Adds the exec helper and its fixBind companion to a postfix context's helpers at most once. The
 * guard is the context's HasExec flag together with its ShouldEmitExecRelatedHelpers setting.
 */
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common.Contexts;
namespace Miberia.Snow.Common;

/// <summary>
/// Base class for generators that produce JavaScript helpers named <c>exec</c> and <c>fixBind</c>.
/// </summary>
public abstract class PostFixExecHelperGenerator<T> : BaseExecHelperGenerator<T> where T: ToJsPostfixContext
{
    public void ValidateExec(T context)
    {
        if (context == null || context.HasExec || !context.ShouldEmitExecRelatedHelpers)
        {
            return;
        }
        // Set before CreateExec, so a second ValidateExec on the same context returns early.
        context.HasExec = true;
        CreateExec(context);
    }
    protected virtual void CreateExec(T context)
    {
        // True puts exec first, ahead of statements already added.
        context.HelpersManager.AddHelperStatement(CreateExec(), true);
        AddFixBindFunction(context);
    }
    protected virtual void AddFixBindFunction(T context) => TransformToJsHelper.Instance.AddFixBindFunction(context);
}
