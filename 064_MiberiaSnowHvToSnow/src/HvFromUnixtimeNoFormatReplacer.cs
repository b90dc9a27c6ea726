/*
 * Handles the one-argument form of FROM_UNIXTIME, producing TO_VARCHAR(TO_TIMESTAMP_NTZ(x),
 * 'YYYY-MM-DD HH24:MI:SS') through the shared base builder.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Transform Hive's FROM_UNIXTIME(int) without format parameter to Snowflake's 'TO_TIMESTAMP_NTZ()/TO_VARCHAR()'.
    /// Note that FROM_UNIXTIME(int, format) is not covered in this transform. 
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUnixtimeNoFormatReplacer : HvFromUnixtimeBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            // Exactly one argument; two-argument calls go to the with-format replacer, and other
            // counts match neither.
            return node.ArgumentList.Arguments.Count == 1;
        }
        
        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var timestampArg = node.GetArgumentAt(0);
            // The default is already a Snowflake pattern, so it skips the Hive-to-Snowflake format
            // conversion.
            var defaultFormat = Sql.LiteralExpr(DefaultSnowflakeFormat);

            return BuildToVarchar(timestampArg, defaultFormat, ctx);
        }
    }
}
