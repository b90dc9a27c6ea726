/*
 * Limits single-replace delegates to Ora->Snow conversions that produce Snowflake Scripting.
 * IsApplicable is sealed: it rejects other context types and other targets, then calls the
 * CustomIsApplicable hook, which returns true unless overridden, and it never consults the base
 * IsApplicable. A shared OraEmit instance is exposed for building Ora nodes.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public abstract class OraToSSSingleReplaceAstDelegate<TDelegator, TResult, TContext> 
    : SingleReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext: Zenletia.Common.Tools.ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
{
    protected sealed override bool IsApplicable(TDelegator node, TContext context)
    {
        if (context is not OraToSnowContext snCtx) return false;
        if (!snCtx.IsSnowScriptTarget()) return false;
        // Subclasses narrow applicability only through this hook, which runs after both target
        // checks.
        return CustomIsApplicable(node, context);
    }
    /// <summary>
    /// Additional checks to enable the delegate
    /// </summary>
    protected virtual bool CustomIsApplicable(TDelegator node, TContext context)
    {
        return true;
    }
    
    /// <summary>
    /// Common instance to emit Ora nodes from code
    /// </summary>
    protected static OraEmit Ora => OraEmit.Instance;
    
}
