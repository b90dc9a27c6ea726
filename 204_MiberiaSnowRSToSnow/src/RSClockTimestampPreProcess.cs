/*
 * For each terminated statement wrapping a SELECT, the injected PgClockTimestamp decorates that
 * SELECT's clock timestamp columns; when it reports a change, the wrapping statement is decorated
 * as well.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSClockTimestampPreProcess : BaseSearchAstDelegate<RSsStatWithTermination, RSToSnowPreProcessContext>
    {
        private readonly PgClockTimestamp ClockTimestamp;

        /// <summary>
        /// MEF supplies the PgClockTimestamp through this constructor.
        /// </summary>
        [ImportingConstructor]
        public RSClockTimestampPreProcess(PgClockTimestamp clockTimestamp)
            => ClockTimestamp = clockTimestamp;

        protected override void Visit(RSsStatWithTermination node, RSToSnowPreProcessContext ctx)
        {
            // The decoration goes on the wrapper node, not on the SELECT itself.
            if (node.Stat is SqlSelect select && ClockTimestamp.DecorateClockTimeStampColumns(select, ctx))
                Decorations.SetDecorationClockTimestampOnSelect(node, ctx.ItemInstance);
        }
    }
}
