/*
 * Handles the FORMAT table option for the BQ->Snow conversion without building any replacement
 * node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQFormatTableOptionReplacer : BQDdlOptionReplacer
    {
        protected override string OptionName => "FORMAT";

        protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
        {
            // Null is returned in place of a new option node, so no Snowflake option is built from
            // FORMAT here.
            return null;
        }
    }
}
