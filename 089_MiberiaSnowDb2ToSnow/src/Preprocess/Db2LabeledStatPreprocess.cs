/*
 * Tracks labelled blocks. On entry it opens an empty name set under the label, which
 * Db2NamePreprocess fills. On exit it stores the collected set on the node and closes it.
 */
namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using global::Miberia.Snow.Db2ToSnow.Decorations;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2LabeledStatPreprocess : BaseSearchAstDelegate<SqlLabeledStat, Db2ToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlLabeledStat node, Db2ToSnowPreProcessContext ctx)
        {
            string name = node.Label.LabelName.GetName(NameFormat.NamePure);
            // Dictionary.Add throws if that label name is already open, for example when a nested
            // block reuses an outer label.
            ctx.LabelBlocks.Add(name, new());
        }

        protected override void ExitNode(SqlLabeledStat node, Db2ToSnowPreProcessContext ctx)
        {
            string name = node.Label.LabelName.GetName(NameFormat.NamePure);

            Db2Decorations.StoreReferencedVariables(node, ctx.ItemInstance, ctx.LabelBlocks[name]);

            // Removing the label on exit keeps only the labels of enclosing blocks visible while
            // inner names are visited.
            ctx.LabelBlocks.Remove(name);
        }
    }
}
