/*
 * Registers a replacer for SqlTableLikeClauseOption nodes across the listed source dialects. The
 * class adds no members of its own, so all handling, including the removal of these nodes from the
 * translated tree, comes from BaseRemoveNodeReplacer. The list of dialects matches the one on
 * SqlTableLikeClauseReplacer, which keeps LIKE clauses in CREATE TABLE.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;

using System.ComponentModel.Composition;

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

    #region PgSql

    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]

    #endregion PgSql

    #region Redshift

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]

    #endregion Redshift

    #region VectorSql

    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]

    #endregion VectorSql
    public class SqlTableLikeClauseOptionReplacer : BaseRemoveNodeReplacer<SqlTableLikeClauseOption, ToSnowContext>
    {
    }
}
