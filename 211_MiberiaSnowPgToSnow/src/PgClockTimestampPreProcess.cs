/*
 * Marks top-level SELECT statements that use clock_timestamp. Visit passes the inner SELECT of
 * each terminated statement to the injected PgClockTimestamp helper. The statement itself is
 * decorated for the current item instance only when that helper reports that it decorated columns.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Pg.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// PreProcess clock_timestamp usages in “SELECT clock_timestamp()” statements.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgClockTimestampPreProcess : BaseSearchAstDelegate<PgsStatWithTermination, PgToSnowPreProcessContext>
    {
        private readonly PgClockTimestamp ClockTimestamp;

        [ImportingConstructor]
        public PgClockTimestampPreProcess(PgClockTimestamp clockTimestamp)
        {
            ClockTimestamp = clockTimestamp;
        }

        protected override void Visit(PgsStatWithTermination node, PgToSnowPreProcessContext ctx)
        {
            // Statements whose inner node is not a SELECT are left undecorated.
            if (node.Stat is SqlSelect select && ClockTimestamp.DecorateClockTimeStampColumns(select, ctx))
                Decorations.SetDecorationClockTimestampOnSelect(node, ctx.ItemInstance);
        }
    }
}
