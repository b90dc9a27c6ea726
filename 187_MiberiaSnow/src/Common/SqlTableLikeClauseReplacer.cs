/*
 * Handles CREATE TABLE statements whose element list holds a LIKE clause. IsApplicable screens out
 * tables without one, and ReplaceTopLevel finds the clause again and sets it as the whole contents
 * source. It works on the same node type as SqlCreateTableReplacer, at Medium rather than Low
 * priority, for the dialects both classes export.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Constants;
using Microsoft.Extensions.Logging;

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
    /// <summary>
    /// This replacer keeps only the LIKE clause as the contents of a CREATE TABLE definition
    /// </summary>
    public class SqlTableLikeClauseReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateTable, SqlCreateTable, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlCreateTable node, ToSnowContext context)
        {
            // There's not much value in trying to run this node if it doesn't have a LIKE clause
            var isLikeFound = (node.TableContentsSource.Value as SqlTableElementList)?.TableElements?.FirstOrDefault(c => c is SqlTableLikeClause) != null;
            // False when the contents source is not an element list, for example a query, or when
            // the element list is null or has no LIKE element.
            return isLikeFound;
        }

        protected override bool ReplaceTopLevel(SqlCreateTable node, ToSnowContext ctx, out SqlCreateTable result)
        {
            Option<ISqlTableContentsSource> tableContentsSource = node.TableContentsSource;
            // TableElements is read without a null check here, which relies on IsApplicable having
            // already found a LIKE element. Only the first LIKE is kept: for elements (a INT, LIKE
            // src), likeClause is LIKE src, and the column a is dropped.
            var likeClause = (tableContentsSource.Value as SqlTableElementList)?.TableElements.FirstOrDefault(c => c is SqlTableLikeClause) as SqlTableLikeClause;

            // The found LIKE clause becomes the contents source itself, in place of the element
            // list that held it.
            result = node.Copy(
                tableStart: null,
                tableName: null,
                propertiesOptions: null,
                tableContentsSource: likeClause,
                createTableOptions: null,
                trackerTokenSource: null);

            return true;
        }
    }
}
