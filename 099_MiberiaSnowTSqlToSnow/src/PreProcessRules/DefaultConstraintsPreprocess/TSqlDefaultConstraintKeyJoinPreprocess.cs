/*
 * Recognizes SELECT bodies shaped as a key join over default-constraint data, using
 * DefaultConstraintKeyJoinShape.TryRecognize with the symbol resolver, and decorates the parts of
 * that shape against the context's item instance. The default-constraints factor always gets a
 * prejoin filter when a shape is found, and the keyed base-tables factor gets one only if it is
 * present. Each key equality is then tagged.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DefaultConstraintsPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDefaultConstraintKeyJoinPreprocess
        : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            var shape = DefaultConstraintKeyJoinShape.TryRecognize(node, ctx.SymbolResolver);
            // A null shape means the body did not match, and nothing is decorated.
            if (shape is null)
            {
                return;
            }

            TSqlDecorations.SetDefaultConstraintPrejoinFilter(
                shape.DefaultConstraintsFactor,
                ctx.ItemInstance);
            var keyedTablesFactor = shape.KeyedTablesFactor;
            if (keyedTablesFactor is not null)
            {
                TSqlDecorations.SetDefaultConstraintBaseTablesPrejoinFilter(
                    keyedTablesFactor,
                    ctx.ItemInstance);
            }

            // Each equality is decorated as a key join with its key kind. Both operands are marked
            // as well, so the columns on either side carry the key-join decoration, not only the
            // whole comparison.
            foreach (var (equality, keyKind) in shape.KeyEqualities)
            {
                TSqlDecorations.SetDefaultConstraintKeyJoin(equality, ctx.ItemInstance);
                TSqlDecorations.SetDefaultConstraintKeyKind(equality, ctx.ItemInstance, keyKind);
                TSqlDecorations.SetDefaultConstraintKeyJoin(equality.Left, ctx.ItemInstance);
                TSqlDecorations.SetDefaultConstraintKeyJoin(equality.Right, ctx.ItemInstance);
            }
        }
    }
}
