/*
 * Replaces a single-name expression with a newly emitted expression name when the renaming data's
 * function lookup yields a new name. This applies to the three exported conversion pipelines.
 * IsApplicable does the lookup and stores the result in the local context struct, and NewNode only
 * emits that stored name. Children are still walked after a match.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Replacers.Renaming
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SingleNameExprRenamingReplacer : SingleReplaceAstDelegate<
        SqlSingleNameExpr, // The instance that this visits
        SqlExprName,       // The resulting type after transforming this instance
        ToSnowContext,      // The context for the transformation
        NameRenamingReplacerStruct
      >
    {
        private readonly RenamingDataObject RenamingData;

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        [ImportingConstructor]
        public SingleNameExprRenamingReplacer(
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject? renamingData)
        {
            this.RenamingData = renamingData;
        }

        protected override bool IsApplicable(SqlSingleNameExpr node, ToSnowContext context, out NameRenamingReplacerStruct localCtx)
        {
            localCtx = default;

            // Skipped when the parent is already an expression name, or when no renaming data was
            // imported; the import allows a default, so the field can be null.
            if (context.Parent is SqlExprName || RenamingData == null)
            {
                return false;
            }

            var nameStr = node.GetName(NameFormat.Fullname);

            if (RenamingData.TrySearchInFunctions(nameStr, context, out var newName))
            {
                localCtx.NewName = newName;
            }
            else
            {
                return false;
            }

            // A lookup that succeeds but returns a null or empty name is treated as not
            // applicable.
            return !string.IsNullOrEmpty(localCtx.NewName);
        }

        protected override SqlExprName NewNode(SqlSingleNameExpr node, ToSnowContext ctx, ref NameRenamingReplacerStruct localCtx)
        {

            return CommonUtils.EmitSqlExprName(localCtx.NewName!);
        }


        protected override void BeforeChildren(SqlSingleNameExpr node, ToSnowContext ctx, ref NameRenamingReplacerStruct localCtx)
        {
            // Passing false keeps the children of a matched node in the walk.
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx, ref localCtx);
        }
    }
}
