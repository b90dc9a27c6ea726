/*
 * Rewrites every Hive array type node into a Snowflake array type, and is exported to the
 * "Hv->Snow", "Spark->Snow" and "Dbx->Snow" rule sets.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvArrayTypeReplacer :SingleReplaceAstDelegate<HvArrayType,SfArrayType,HvToSnowContext>
    {
        /// <summary>
        /// Nothing from the source node is passed on, so the Hive element type is not kept in the
        /// result.
        /// </summary>
        protected override SfArrayType NewNode(HvArrayType node, HvToSnowContext ctx)
        {
            return Sf.ArrayType();
        }
    }
}
