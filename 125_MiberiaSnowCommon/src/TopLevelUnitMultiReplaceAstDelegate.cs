/*
 * Registers each visited top-level statement as a code unit and keeps its replacement tied to the
 * original. There are two variants: the second passes a struct local context by ref through every
 * step. EnterNode puts this delegate's renaming data on the context, picks the node to register
 * through GetTopLevelNode, registers it if a handler exists, then calls the EnterNodeExt hook.
 * ReplaceNode calls ReplaceTopLevel, takes the first result (unwrapping a terminated script
 * statement), calls CopyDecorations with it and the original, and asks the handler to update
 * context flags. Both entry points are sealed, so subclasses customise only through the virtual
 * hooks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// A multi-replace delegate for top-level statement nodes that registers code units
    /// with the <see cref="ISqlCodeUnitStateHandler"/> before delegating to
    /// <see cref="MultiReplaceAstDelegate{TDelegator, TResult, TContext}"/>.
    /// </summary>
    /// <typeparam name="TDelegator">The AST node type being visited.</typeparam>
    /// <typeparam name="TResult">The AST node type(s) produced after transformation.</typeparam>
    /// <typeparam name="TContext">
    /// The visitor context type; must derive from <see cref="ToSnowContext"/> and
    /// provide the required source-builder and current-item infrastructure.
    /// </typeparam>
    public abstract class TopLevelUnitMultiReplaceAstDelegate<
        TDelegator, TResult, TContext> : MultiReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst, ICompound
        where TResult : class, IAst, ICompound
        where TContext : ToSnowContext
    {
        private readonly IAssessmentConfigurationProvider configurationProvider;
        /// <summary>
        /// Imported with AllowDefault, so it can be null; every use goes through ?., and a null
        /// handler means nothing is registered or updated.
        /// </summary>
        private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;
        /// <summary>
        /// Assigned onto the shared context each time a node is entered.
        /// </summary>
        private readonly Replacers.Renaming.RenamingDataObject RenamingData;

        /// <summary>
        /// Initializes a new instance of <see cref="TopLevelUnitMultiReplaceAstDelegate{TDelegator, TResult, TContext}"/>.
        /// </summary>
        /// <param name="codeUnitStateHandler">
        /// The code unit state handler that records the currently-visited code unit;
        /// may be <see langword="null"/> when used outside the codebase analysis pipeline.
        /// </param>
        [ImportingConstructor]
        protected TopLevelUnitMultiReplaceAstDelegate(
            [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] Replacers.Renaming.RenamingDataObject renamingData)
        {
            this.configurationProvider = configurationProvider;
            this.codeUnitStateHandler = codeUnitStateHandler;
            this.RenamingData = renamingData;
        }

        /// <summary>
        /// Hook that chooses which node becomes the registered code unit; by default it is the
        /// visited node itself.
        /// </summary>
        protected virtual ICompound GetTopLevelNode(TDelegator node, TContext ctx)
        {
            return node;
        }

        /// <inheritdoc cref="AstDelegate{TDelegator, TResult, TContext}.EnterNode(TDelegator, TContext)"/>
        protected sealed override void EnterNode(TDelegator node, TContext ctx)
        {
            // Assigned first, so the context already holds this delegate's renaming data when
            // GetTopLevelNode, AddCodeUnit and EnterNodeExt receive it; it replaces whatever value
            // the context held before.
            ctx.RenamingDataObject = RenamingData;
            var topLevel = GetTopLevelNode(node, ctx);
            codeUnitStateHandler?.AddCodeUnit(topLevel, ctx);

            // The subclass hook runs only after the code unit has been registered.
            EnterNodeExt(node, ctx);
        }

        protected virtual void EnterNodeExt(TDelegator node, TContext ctx)
        {
        }

        /// <inheritdoc cref="MultiReplaceAstDelegate{TDelegator, TResult, TContext}.ReplaceNode(TDelegator, TContext, out TResult[])"/>
        protected sealed override bool ReplaceNode(TDelegator node, TContext ctx, out TResult[] result)
        {
            var replaced = ReplaceTopLevel(node, ctx, out result);

            // Empty result gives null; a first element implementing IScriptStatWithTermination
            // gives its inner statement from GetStat; any other first element is used as is.
            ICompound nodeToUse = result.Length == 0 ? null : result[0] is IScriptStatWithTermination scriptOut ? scriptOut.GetStat() : result[0];

            // Skips CopyDecorations when ReplaceTopLevel produced no nodes, since nodeToUse is
            // then null.
            if (result.Length > 0)
            {
                ctx.CurrentItem.SourceBuilder.CopyDecorations(nodeToUse, node);
            }

            // Still runs when the result is empty, passing null as the replacement node.
            codeUnitStateHandler?.UpdateCodeUnitContextFlags(node, nodeToUse, ctx);

            // The flag from ReplaceTopLevel is returned unchanged; the steps above do not affect
            // it.
            return replaced;
        }

        protected virtual bool ReplaceTopLevel(TDelegator node, TContext ctx, out TResult[] result)
        {
            // Default keeps the node; if it is not a TResult, as yields null and the array holds
            // one null element.
            result = [node as TResult];
            return true;
        }
    }

    /// <summary>
    /// Same registration and replacement flow, with a struct local context passed by ref to every
    /// step and hook.
    /// </summary>
    public abstract class TopLevelUnitMultiReplaceAstDelegate<
        TDelegator,
        TResult,
        TContext,
        TLocalContext> : MultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TDelegator : class, IAst, ICompound
        where TResult : class, IAst, ICompound
        where TContext : ToSnowContext
        where TLocalContext : struct
    {
        private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;
        private readonly Replacers.Renaming.RenamingDataObject RenamingData;

        /// <summary>
        /// Unlike the first variant, this constructor takes no configuration provider.
        /// </summary>
        [ImportingConstructor]
        protected TopLevelUnitMultiReplaceAstDelegate(
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] Replacers.Renaming.RenamingDataObject renamingData)
        {
            this.codeUnitStateHandler = codeUnitStateHandler;
            RenamingData = renamingData;
        }

        protected virtual ICompound GetTopLevelNode(TDelegator node, TContext ctx)
        {
            return node;
        }

        /// <inheritdoc cref="AstDelegate{TDelegator, TResult, TContext}.EnterNode(TDelegator, TContext)"/>
        protected sealed override void EnterNode(TDelegator node, TContext ctx, ref TLocalContext localContext)
        {
            ctx.RenamingDataObject = RenamingData;
            // Like the first variant, the renaming data is set before the top-level node is
            // resolved and registered.
            var topLevel = GetTopLevelNode(node, ctx);
            codeUnitStateHandler?.AddCodeUnit(topLevel, ctx);

            EnterNodeExt(node, ctx, ref localContext);
        }

        protected virtual void EnterNodeExt(TDelegator node, TContext ctx, ref TLocalContext localContext)
        {
        }

        /// <inheritdoc cref="MultiReplaceAstDelegate{TDelegator, TResult, TContext}.ReplaceNode(TDelegator, TContext, out TResult[])"/>
        protected sealed override bool ReplaceNode(TDelegator node, TContext ctx, ref TLocalContext localContext, out TResult[] result)
        {
            var replaced = ReplaceTopLevel(node, ctx, ref localContext, out result);

            // Same selection as the first variant: null for an empty result, otherwise the first
            // element or its unwrapped statement.
            ICompound nodeToUse = result.Length == 0 ? null : result[0] is IScriptStatWithTermination scriptOut ? scriptOut.GetStat() : result[0];

            if (result.Length > 0)
            {
                ctx.CurrentItem.SourceBuilder.CopyDecorations(nodeToUse, node);
            }

            // Runs after the decorations step and whatever ReplaceTopLevel returned.
            codeUnitStateHandler?.UpdateCodeUnitContextFlags(node, nodeToUse, ctx);

            return replaced;
        }

        protected virtual bool ReplaceTopLevel(TDelegator node, TContext ctx, ref TLocalContext localContext, out TResult[] result)
        {
            // Default keeps the original node and leaves localContext untouched.
            result = new TResult[] { node as TResult };
            return true;
        }
    }
}
