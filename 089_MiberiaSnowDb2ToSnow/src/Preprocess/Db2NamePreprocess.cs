/*
 * Records names qualified by the label of an open block. When a name's left part matches an open
 * label, the name is marked through MarkAsReferencedOutsideBlock and its right part is added to
 * that label's set, which Db2LabeledStatPreprocess stores when the block ends.
 */
namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using global::Miberia.Snow.Db2ToSnow.Decorations;
    using System.ComponentModel.Composition;

    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2NamePreprocess : BaseSearchAstDelegate<ISqlName, Db2ToSnowPreProcessContext>
    {
        protected override void Visit(ISqlName node, Db2ToSnowPreProcessContext ctx)
        {
            string qualifier = NameManipulationUtils.GetLeftPart(node)?.GetName(NameFormat.NamePlain);

            // An unqualified name has no left part and is skipped.
            if (string.IsNullOrEmpty(qualifier))
            {
                return;
            }

            if (ctx.LabelBlocks.ContainsKey(qualifier))
            {
                Db2Decorations.MarkAsReferencedOutsideBlock(node, ctx.ItemInstance);

                string value = NameManipulationUtils.GetRightPart(node)?.GetName(NameFormat.NamePlain);

                // The mark is kept even when no right part is found; only the set update is
                // skipped.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                ctx.LabelBlocks[qualifier].Add(value);
            }
        }
    }
}
