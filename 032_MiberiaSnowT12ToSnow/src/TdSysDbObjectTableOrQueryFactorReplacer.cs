/*
 * Records table references to system-database objects with the object files manager, and hands the
 * same node back unchanged.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Registers table references to objects in system databases with the
    /// object files manager; the node itself is left unchanged.
    /// </summary>
    [System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSysDbObjectTableOrQueryFactorReplacer : TdSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, T12ToSnowReplacerContext>
    {

        /// <summary>
        /// The registration happens here as a side effect of the applicability check.
        /// </summary>
        protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context)
        {
            // Only dotted names are checked; any other kind of table or query never applies.
            if (node.TableOrQuery is SqlDotName dotName)
            {
                (string database, string objName) = NamingUtils.SplitNameIntoDatabaseAndObjectName(dotName);

                // Because && short-circuits, AddObjectHelper is called only for system databases,
                // and a false result from it also stops the replacement.
                if (context.SystemDatabases.Contains(database)
                    && context.DbObjectFilesManager.AddObjectHelper(database, objName))
                {
                    return true;
                }
            }
            

            return false;

        }

        protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
        {
            // The node is returned as is, so the replacement changes nothing in the tree.
            return node;
        }
    }
}
