/*
 * Replaces each SqlWithOrWithoutData node with null for the listed source dialects. NewNode
 * ignores both the node's contents and the context, so every form of the clause gets the same null
 * result, whatever it holds.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common
{
    #region BQ

    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]

    #endregion BQ

    #region Db2

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Db2

    #region Dbx

    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Dbx

    #region GreenPlum

    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]

    #endregion GreenPlum

    #region HiveSql

    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]

    #endregion HiveSql

    #region Netezza

    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Netezza

    #region OraSql

    [Export("Ora->Snow",typeof(IExtensibleAstDelegate))]

    #endregion OraSql

    #region PgSql

    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]

    #endregion PgSql

    #region Redshift

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Redshift

    #region SyBaseSql

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]

    #endregion SyBaseSql

    #region SqlServer

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]

    #endregion SqlServer
    /// <summary>
    /// This replacer is removing the 'WITH DATA' clause from copy Table commands
    /// </summary>
    public class SqlWithOrWithoutDataReplacer : SingleReplaceAstDelegate<SqlWithOrWithoutData, SqlWithOrWithoutData, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override SqlWithOrWithoutData NewNode(SqlWithOrWithoutData node, ToSnowContext ctx)
        {
            // Null is returned as the replacement node in every case; the node's own value is
            // never checked.
            return null;
        }
    }
}
