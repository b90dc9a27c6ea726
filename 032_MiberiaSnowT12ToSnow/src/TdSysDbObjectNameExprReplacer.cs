using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Registers qualified name references to objects in system databases with the
    /// object files manager; the node itself is left unchanged.
    /// </summary>
    [System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSysDbObjectNameExprReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlQualifiedNameExpr, T12ToSnowReplacerContext>
    {

        /// <summary>
        /// The object is registered only when its database is a system database. The check returns
        /// true only when AddObjectHelper also returns true, so its result controls whether the
        /// replacement runs.
        /// </summary>
        protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
        {
            (string database, string objName) = NamingUtils.SplitNameIntoDatabaseAndObjectName(node);
            
            if (context.SystemDatabases.Contains(database) 
                && context.DbObjectFilesManager.AddObjectHelper(database, objName))
            {
                return true;
            }

            return false;

        }

        protected override SqlQualifiedNameExpr NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
        {
            // The node is returned unchanged because this replacer exists only for the
            // registration side effect in IsApplicable.
            return node;
        }
    }
}
