/*
 * Converts Vertica SMALLDATETIME into a timestamp without time zone.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtSmallDateTimeReplacer : SingleReplaceAstDelegate<VtSmallDateTime, SqlTimestampNTZ, VtToSnowContext>
{
    protected override SqlTimestampNTZ NewNode(VtSmallDateTime node, VtToSnowContext ctx)
    {
        // The time precision is passed through as held, so no precision is set here when the
        // source has none.
        var timePrecision = node.TimePrecision.Value;

        return Sql.TimestampNTZ(timePrecision);
    }
}
