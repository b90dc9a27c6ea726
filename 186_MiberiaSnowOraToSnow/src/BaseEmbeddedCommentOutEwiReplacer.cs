/*
 * Extends the comment-out base replacer with bookkeeping for code inside a package, meaning any
 * node met while the context has a non-empty current package name. On entry such a node is
 * registered as a code unit with the embedded state handler. Just before replacement, that unit's
 * context flags are updated. Nodes outside a package skip both steps, and subclasses decide
 * everything else.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.OraToSnow
{
    public abstract class BaseEmbeddedCommentOutEwiReplacer<TDelegator> : BaseCommentOutEwiReplacer<TDelegator, OraToSnowContext>
        where TDelegator : class, IAst, ICompound
    {
        private readonly ISqlCodeUnitStateHandler embeddedUnitStateHandler;
        private readonly RenamingDataObject RenamingData;

        [ImportingConstructor]
        protected BaseEmbeddedCommentOutEwiReplacer([Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler, [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData)
        {
            this.embeddedUnitStateHandler = embeddedUnitStateHandler;
            RenamingData = renamingData;
        }

        protected override void EnterNode(TDelegator node, OraToSnowContext ctx)
        {
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                // The imported renaming data is placed on the context before AddCodeUnit, so it is
                // already there when the handler records the unit.
                ctx.RenamingDataObject = RenamingData;
                embeddedUnitStateHandler.AddCodeUnit(node, ctx);
            }
        }

        protected override void BeforeNodeReplaced(ref TDelegator result, OraToSnowContext ctx)
        {
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                // The same result is passed as both arguments because this replacer produces a
                // node of the same type it received.
                embeddedUnitStateHandler.UpdateCodeUnitContextFlags(result, result, ctx);
            }
        }
    }
}
