/*
 * For each terminated statement carrying the clock-timestamp-on-select decoration for the current
 * item instance, returns two statements in its place. The first is an ALTER SESSION SET of
 * timestamp_output_format, and the second is the original statement unchanged.
 */
#nullable enable

using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow
{
    // Prepends ALTER SESSION SET TIMESTAMP_OUTPUT_FORMAT = 'YYYY-MM-DD HH24:MI:SS.FF' so fractional seconds are shown.
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSelectClockTimestampReplacer : MultiReplaceAstDelegate<PgsStatWithTermination, PgsStat, PgToSnowContext>
    {
        private const string TimestampFormat = "YYYY-MM-DD HH24:MI:SS.FF";
        protected static PgsEmit Pgs => PgsEmit.Instance;

        protected override bool IsApplicable(PgsStatWithTermination node, PgToSnowContext context)
        {
            return Decorations.GetDecorationClockTimestampOnSelect(node, context.ItemInstance);
        }

        protected override PgsStat[] NewNodes(PgsStatWithTermination node, PgToSnowContext ctx)
        {
            var result = new List<PgsStat>();
            var parameter = Sf.AlterSessionSetParameter(
                Sql.SimpleName("timestamp_output_format"),
                Sql.LiteralExpr(TimestampFormat));
            // The session set holds exactly one parameter, wrapped in a comma-separated sequence.
            var set = Sf.AlterSessionSet(Sequence.Create<SfAlterSessionSetParameter, SqlComma>(parameter));
            // The session statement is added before the original, so the format is set before that
            // statement runs.
            result.Add(Pgs.StatWithTermination(Sf.AlterSession(set), true));
            result.Add(node);
            return result.ToArray();
        }
    }
}
