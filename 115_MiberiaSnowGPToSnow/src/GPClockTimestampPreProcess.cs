/*
 * Marks terminated statements during preprocessing so that a later pass can rewrite them. For each
 * GPsStatWithTermination whose inner statement is an SqlSelect, it asks the injected
 * PgClockTimestamp to decorate the clock-timestamp columns. Only when that call returns true does
 * it store a decoration on the statement, keyed by ctx.ItemInstance.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.GP.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    /// <summary>
    /// MEF finds this class through the "PreProcessContract" export and supplies PgClockTimestamp
    /// through the importing constructor.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class GPClockTimestampPreProcess : BaseSearchAstDelegate<GPsStatWithTermination, GPToSnowPreProcessContext>
    {
        private readonly PgClockTimestamp ClockTimestamp;
        [ImportingConstructor]
        public GPClockTimestampPreProcess(PgClockTimestamp clockTimestamp)
        {
            ClockTimestamp = clockTimestamp;
        }

        protected override void Visit(GPsStatWithTermination node, GPToSnowPreProcessContext ctx)
        {
            // The && short-circuits, so other statement kinds skip DecorateClockTimeStampColumns
            // entirely.
            if(node.Stat is Miberia.AnsiSql.AST.SqlSelect select && ClockTimestamp.DecorateClockTimeStampColumns(select, ctx))
            {
                // GPSelectClockTimestampReplacer.IsApplicable later reads this same decoration to
                // decide whether to rewrite the node.
                Decorations.SetDecorationClockTimestampOnSelect(node, ctx.ItemInstance);
            }
        }

    }
}
