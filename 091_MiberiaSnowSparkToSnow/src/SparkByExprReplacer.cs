/*
 * Replace delegate for SqlByExpr nodes, registered for both Spark->Snow and Dbx->Snow. It applies
 * only under an insert body and leaves the new node to the base class.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Snow.SparkToSnow;

[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SparkByExprReplacer : SingleReplaceAstDelegate<SqlByExpr, SqlByExpr, SparkToSnowContext>
{
    /// <summary>
    /// A BY expression anywhere other than directly under SparkInsertIntoBody is left alone.
    /// </summary>
    protected override bool IsApplicable(SqlByExpr node, SparkToSnowContext ctx)
    {
        return ctx.Parent is SparkInsertIntoBody;
    }
}
