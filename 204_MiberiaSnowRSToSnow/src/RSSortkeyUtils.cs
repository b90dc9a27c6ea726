/*
 * Carries sort key columns into Snowflake form: they are recorded as a decoration on the nearest
 * enclosing CREATE TABLE, or on the nearest materialized view when no table is found, and a
 * CLUSTER BY clause is built from column names.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using System.Collections.Generic;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.RSToSnow
{
    public class RSSortkeyUtils
    {
        protected internal static void SetDistkeyOptionDecoration(List<SqlName> columnDefinition, RSToSnowContext ctx)
        {
            // A CREATE TABLE among the context's parents is looked for first; only when none is
            // found is a materialized view searched for.
            SqlCreateTable? createTable = ctx.GetParents().FirstOfType<SqlCreateTable>(ctx);

            if (createTable != null)
            {
                RSDecorations.SetColumnWithSortkey(createTable, ctx.ItemInstance, columnDefinition);
            }
            else
            {
                SqlCreateMaterializedView? mView = ctx.GetParents().FirstOfType<SqlCreateMaterializedView>(ctx);
                RSDecorations.SetColumnWithSortkey(mView, ctx.ItemInstance, columnDefinition);
            }
        }

        protected internal static SqlClusterBy createClusterByClause(IList<SqlName> columnNames, ToSnowContext ctx)
        {
            ArrayList<SqlExpr> clusterByExpressions = new ArrayList<SqlExpr>();
            SqlEmit sql = SqlEmit.Instance;

            foreach (SqlName expr in columnNames)
            {
                // Each column is mapped through ctx.GetNewName and written as a single identifier
                // in simple qualified form, keeping the given order.
                clusterByExpressions.Add(sql.SingleNameExpr(sql.Ident(ctx.GetNewName(expr).GetName(NameFormat.SimpleQualified))));
            }

            SqlCluster sqlCluster = sql.Cluster();
            //Clusterby Clause should be [{CLUSTERBY|CLUSTER BY} LINEAR | expr[,expr...]]
            return sql.ClusterBy(sqlCluster, true, clusterByExpressions, true);
        }
    }

}
