/*
 * Asks the injected top-pattern check whether a select matches. If it does, the select is
 * decorated with the collector that the check filled in.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using AnsiAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSelectPreProcess : BaseSearchAstDelegate<AnsiAst.SqlSelect, T12PreProcessContext>
    {
        private readonly ISelectTopPatternCheck patternCheck;

        [ImportingConstructor]
        public TdSelectPreProcess(ISelectTopPatternCheck patternCheck) =>
            this.patternCheck = patternCheck;

        protected override void Visit(AnsiAst.SqlSelect node, T12PreProcessContext ctx)
        {
            // The collector is output by ValidQuery. It is used only when the check succeeds.
            if (patternCheck.ValidQuery(node, out var collector))
            {
                Miberia.Snow.Common.Decorations.SetTopPercentageDecoration(node, ctx.ItemInstance, collector);
            }
        }
    }
}
