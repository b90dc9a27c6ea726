/*
 * Replaces each Hv column definition in the Hv, Spark and Dbx to Snow conversions with a copy of
 * itself that has some settings cleared.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvColumnDefinitionReplacer : SingleReplaceAstDelegate<HvColumnDefinition, HvColumnDefinition, HvToSnowContext>
    {
        /// <summary>
        /// The result keeps the HvColumnDefinition type. It passes null, false, null and null into
        /// Copy's first four parameters, then the context.
        /// </summary>
        protected override HvColumnDefinition NewNode(HvColumnDefinition node, HvToSnowContext ctx)
        {
            return node.Copy(null, false, null, null, ctx);
        }
    }
}
