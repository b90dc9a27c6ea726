using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Tracks the body of a macro (<c>CREATE MACRO</c>) in the context and, once the macro has been visited, marks it with the unsupported DBC catalog view reference found inside it, if any.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdMacroUnsupportedDbcViewPreProcess : BaseSearchAstDelegate<TdCreateMacro, T12PreProcessContext>
    {
        /// <summary>
        /// The flag and marker are reset before the children are visited, so references found in
        /// the body belong to this macro only.
        /// </summary>
        protected override void BeforeChildren(TdCreateMacro node, T12PreProcessContext ctx)
        {
            ctx.IsInsideMacro = true;
            ctx.CurrentMacroUnsupportedDbcReference = null;
        }

        protected override void Visit(TdCreateMacro node, T12PreProcessContext ctx)
        {
            // Other passes fill this marker while visiting the macro body; at this point it holds
            // what they found.
            var marker = ctx.CurrentMacroUnsupportedDbcReference;

            if (marker != null)
            {
                TdDecorations.MarkMacroUnsupportedDbcViewReference(node, ctx.ItemInstance, marker);
            }

            // Cleared afterwards so statements outside the macro are not treated as inside it, and
            // the next macro starts empty.
            ctx.IsInsideMacro = false;
            ctx.CurrentMacroUnsupportedDbcReference = null;
        }
    }
}
