/*
 * Rewrites PIVOT IN items whose expression is a single T-SQL name, producing a new name through
 * TSqlNameProvider. The provider is configured from the context's schema, database and USE
 * settings and from the injected registry scoped to the current item's source. Items with any
 * other expression are returned unchanged.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlPivotInItemReplacer : TSqlSingleReplaceAstDelegate<SqlPivotInItem, SqlPivotInItem, TSqlToSnowContext>
    {
        /// <summary>
        /// Supplied once through the MEF importing constructor and shared across every node this
        /// instance converts.
        /// </summary>
        private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

        [ImportingConstructor]
        public TSqlPivotInItemReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
        {
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }
        protected override SqlPivotInItem NewNode(SqlPivotInItem node, TSqlToSnowContext ctx)
        {
            if (node.Expr is TSqlSingleNameExpr tSqlSingleNameExpr)
            {
                var exprName = new TSqlNameProvider(
                    ctx.CustomSchemaName,
                    ctx.CustomDatabaseName,
                    string.Empty,
                    ctx.UseExistingNameQualification,
                    ctx.IsUsingDatabase,
                    ctx.CurrentUseDatabaseName,
                    bindableDatabaseRegistry.ForSqlConversionOnly(ctx.CurrentItem.Source)
                ).GetNewExprName(tSqlSingleNameExpr);
                // A copy carrying the new name is returned rather than the original node being
                // changed.
                return node.Copy(exprName);
            }

            return node;
        }
    }
}
