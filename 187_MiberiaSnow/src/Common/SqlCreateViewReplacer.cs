/*
 * Rewrites CREATE VIEW for the listed dialects by adding an object-tag comment to the view's DDL
 * specifications and rebuilding the node around that list. The view's name, query and options are
 * not passed to Copy; they are sent as null, and only the updated specification list is supplied.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Ansi.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Constants;

using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common
{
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
    public class SqlCreateViewReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateView, SqlCreateView, ToSnowContext>
    {
        protected override bool ReplaceTopLevel(SqlCreateView node, ToSnowContext ctx, out SqlCreateView result)
        {
            // ToList makes a separate list, so the tagging provider can change it without touching
            // the collection held by the original node.
            var viewSpecifications = node.ViewSpecification.ToList();
            // The tag comment goes into the specification list, and that list is what the rebuilt
            // view receives.
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(viewSpecifications, ctx);

            // Only viewSpecification gets a new value; every other Copy argument is null.
            result = node.Copy(
                viewStart: null,
                viewName: null,
                viewSpecification: viewSpecifications,
                aas: null,
                queryExpression: null,
                viewOptions: null,
                trackerTokenSource: null);
            return true;
        }
    }
}
