/*
 * Turns an Hv CLUSTERED BY clause into a cluster-by node for the Hv, Spark and Dbx to Snow
 * conversions, carrying over the clause's element list.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Replaces CLUSTERED BY with CLUSTER BY
    /// </summary>
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvClusteredByReplacer : SingleReplaceAstDelegate<HvClusteredBy, SqlClusterBy, HvToSnowContext>
    {
        /// <summary>
        /// Only ElementList is read from the source node. The new node is built from Sql.Cluster()
        /// and the flag true, so nothing else in HvClusteredBy reaches the output.
        /// </summary>
        protected override SqlClusterBy NewNode(HvClusteredBy node, HvToSnowContext ctx)
        {
            return Sql.ClusterBy(Sql.Cluster(), true, node.ElementList);
        }
    }
}
