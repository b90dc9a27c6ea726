/*
 * Base for delegates that bracket a statement's subtree with struct bookkeeping. Before the
 * children it starts struct information for the subclass's top level type, and after them it
 * finalizes that information for the node. Delegates that run inside the subtree fill in the
 * current record between these two calls.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public abstract class BaseStructPreprocessDelegate<TDelegator, TContext> : BaseSearchAstDelegate<TDelegator, TContext>
        where TDelegator : class, ISqlCompound
        where TContext : PreProcessContext
    {
        /// <summary>
        /// Each subclass chooses the statement kind here, such as Select, Insert or Update.
        /// </summary>
        protected abstract TopLevelType TopLevelType { get; }
        /// <summary>
        /// A subclass that overrides this without calling it must start the information itself, as
        /// the insert delegate does with its fuller overload.
        /// </summary>
        protected override void BeforeChildren(TDelegator node, TContext ctx)
        { 
            ctx.StructPreprocessManager.InitializeStructInformation(TopLevelType);
        }

        protected override void AfterChildren(TDelegator node, TContext ctx)
        {
            ctx.StructPreprocessManager.FinalizeStructInformation(node, ctx.ItemInstance);
        }
    }
}
