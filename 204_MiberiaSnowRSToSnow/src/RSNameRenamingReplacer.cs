/*
 * Applies renaming data to SQL names at MoreThanVeryHigh priority and leaves the rename itself to
 * the NameRenamingReplacer base. IsApplicable filters the candidates and then defers to
 * RenamingUtils.ShouldApply, which fills the local context passed on to the rename.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSNameRenamingReplacer : NameRenamingReplacer<RSToSnowContext>
    {
        [ImportingConstructor]
        public RSNameRenamingReplacer([Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData) : base(renamingData)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override bool IsApplicable(SqlName node, RSToSnowContext context, out NameRenamingReplacerStruct localCtx)
        {
            localCtx = new NameRenamingReplacerStruct();
            var name = node.GetName(NameFormat.SimpleQualified);

            // Reads the property once, so the null check and the later checks see the same object.
            var renamingData = RenamingData;
            // All of these must hold: renaming data is present and enabled, the name is top-level,
            // the context is inside a comment, and the parent is not a column definition;
            // otherwise nothing is renamed.
            if (renamingData is null || !renamingData.ShouldApply ||
                !RenamingUtils.IsTopLevel(context, node) ||
                !context.IsInsideComment ||
                context.Parent is SqlColumnDefinition)
            {
                return false;
            }

            return RenamingUtils.ShouldApply(name, ref localCtx, context);
        }
    }
}
