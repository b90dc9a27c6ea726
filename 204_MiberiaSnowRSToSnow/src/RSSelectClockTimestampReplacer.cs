/*
 * Splits a terminated statement that is decorated as using a clock timestamp on a SELECT into two
 * statements: an ALTER SESSION that sets the timestamp output format, followed by the original
 * statement unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Script.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Inserts <c>ALTER SESSION SET TIMESTAMP_OUTPUT_FORMAT</c> before a statement
/// that is decorated as using a clock timestamp on a <c>SELECT</c>.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSelectClockTimestampReplacer
    : MultiReplaceAstDelegate<RSsStatWithTermination, RSsStat, RSToSnowContext>
{
    private const string TimestampFormat = "YYYY-MM-DD HH24:MI:SS.FF";

    private static RSsEmit RSs => RSsEmit.Instance;

    protected override bool IsApplicable(RSsStatWithTermination node, RSToSnowContext context) =>
        Decorations.GetDecorationClockTimestampOnSelect(node, context.ItemInstance);

    protected override RSsStat[] NewNodes(RSsStatWithTermination node, RSToSnowContext ctx)
    {
        List<RSsStat> nodes = new();

        SfAlterSessionSetParameter parameter = Sf.AlterSessionSetParameter(
            Sql.SimpleName("timestamp_output_format"),
            Sql.LiteralExpr(TimestampFormat));

        // The single parameter is wrapped in a one-element comma-separated sequence, which is the
        // shape AlterSessionSet takes for its parameter list.
        SfAlterSessionSet set = Sf.AlterSessionSet(Sequence.Create<SfAlterSessionSetParameter, Miberia.AnsiSql.AST.SqlComma>(parameter));

        // The session setting goes first so that the format is already in effect when the original
        // statement, added next, produces its timestamps.
        nodes.Add(RSs.StatWithTermination(Sf.AlterSession(set), true));
        nodes.Add(node);

        return nodes.ToArray();
    }
}
