/*
 * Base classes for the T12 transform delegates, giving each subclass shared singleton helpers for
 * JavaScript, SQL, Snowflake script and Python output. The two-parameter variant also reports
 * parse-error nodes when a node is entered. It does this only for contexts other than the
 * JavaScript one, and only when the context also implements the Teradata assessment context. An
 * error node is decorated as an orphan object on the context's item, and the overall assessment
 * calculator then counts it as an unrecognized element for the current file language.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

public abstract class TdBaseTransformAstDelegate<TDelegator, TContext> : 
    BaseTransformAstDelegate<TDelegator, TContext>
    where TDelegator : class, IAst where TContext : IPrefixTransformContext, IAssessmentContext
{
    protected readonly TdToJsTransformationUtilities jsHelper = TdToJsTransformationUtilities.Instance;
    protected readonly TransformToJsEmitter Emitter = TransformToJsEmitter.Instance;

    protected static SqlEmit Sql => SqlEmit.Instance;
    protected static SfEmit Sf => SfEmit.Instance;
    protected static readonly PyEmit Py = PyEmit.Instance;

    /// <summary>
    /// AllowDefault leaves this null when no calculator is exported, which is why it is only
    /// reached through `?.`.
    /// </summary>
    [Import(AllowDefault = true)]
    private IAssessmentOverallCalculator  OverallCalculator { get; set; }

    protected override void EnterNode(TDelegator node, TContext ctx)
    {
        // JavaScript transforms skip orphan reporting entirely.
        if (ctx is T12ToJsTransformerContext) return;
        // The cast requires every node handled by these delegates to implement ICompound; any
        // other node throws InvalidCastException here.
        ICompound wrappedNode = (ICompound)node;

        // The `as` cast yields null for contexts without the Teradata assessment interface, and
        // HandleOrphanObject then returns immediately.
        Miberia.Snow.Assessment.Teradata.IAssessmentContext tdCtx = ctx as Miberia.Snow.Assessment.Teradata.IAssessmentContext;

        if (wrappedNode.IsError)
        {
            HandleOrphanObject(tdCtx, wrappedNode);
        }
    }

    /// <summary>
    /// Only the Python and script contexts carry a replacer context; every other context gets null,
    /// and then no unrecognized element is counted.
    /// </summary>
    private T12ToSnowReplacerContext GetReplacerContext(Miberia.Snow.Assessment.Teradata.IAssessmentContext ctx)
    {
        T12ToSnowReplacerContext replacerCtx;

        switch (ctx)
        {
            case T12ToPythonContext pyCtx:
                replacerCtx = pyCtx.T12ToSnowReplacerContext;
                break;
            case T12ScriptsToSnowTransformerContext scriptCtx:
                replacerCtx = scriptCtx.T12ToSnowReplacerContext;
                break;
            default:
                replacerCtx = null;
                break;
        }

        return replacerCtx;
    }

    private void HandleOrphanObject(Miberia.Snow.Assessment.Teradata.IAssessmentContext ctx, ICompound node)
    {
        if (ctx is null)
        {
            return;
        }
        IDecorable objToDecorate = ctx.ItemInstance;
        T12ToSnowReplacerContext replacerCtx = GetReplacerContext(ctx);
        // A result below 1 means no orphan decoration was recorded, so nothing is counted.
        int ewiNumber = Decorations.GetDecorationOrphanObject(node, objToDecorate);
        if (ewiNumber < 1)
        {
            return;
        }

        // The file language comes from the replacer context, so without one the decoration stays
        // but the calculator is not called.
        if (replacerCtx is not null)
        {
            OverallCalculator?.AddUnrecognizedElement(ewiNumber, replacerCtx.CurrentFileLanguage);
        }
    }
}

/// <summary>
/// The variant with a struct local context shares the same helpers but has no orphan-object
/// handling on entry.
/// </summary>
public abstract class TdBaseTransformAstDelegate<TDelegator, TContext, TLocalContext> : 
    BaseTransformAstDelegate<TDelegator, TContext, TLocalContext>
    where TDelegator : class, IAst where TContext : IPrefixTransformContext, IAssessmentContext where TLocalContext : struct
{
    protected readonly TdToJsTransformationUtilities jsHelper = TdToJsTransformationUtilities.Instance;
    protected readonly TransformToJsEmitter Emitter = TransformToJsEmitter.Instance;

    protected static SqlEmit Sql => SqlEmit.Instance;
    protected static SfEmit Sf => SfEmit.Instance;
    protected static Miberia.Python.AST.PyEmit Py = 
        Miberia.Python.AST.PyEmit.Instance;
}
