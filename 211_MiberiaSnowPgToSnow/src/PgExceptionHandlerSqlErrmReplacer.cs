/*
 * Rewrites a reference to SQLERRM as a host-parameter reference. This happens only when the
 * reference sits inside both an exception handler and an INSERT statement; elsewhere SQLERRM is
 * left alone. The class is exported only for the RS->Snow pipeline.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgExceptionHandlerSqlErrmReplacer
    : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, PgToSnowContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)10;
    private const string SqlErrm = "SQLERRM";

    protected override bool IsApplicable(SqlSingleNameExpr node, PgToSnowContext context)
    {
        // The name comparison ignores case, so sqlerrm also matches.
        return string.Equals(node.GetName((NameFormat)1), SqlErrm, StringComparison.OrdinalIgnoreCase)
            && context.GetParents().HasOfType<SqlExceptionHandler>(context)
            && context.GetParents().HasOfType<SqlInsertStatement>(context);
    }

    protected override SqlExpr? NewNode(SqlSingleNameExpr node, PgToSnowContext ctx)
    {
        return Sql.HostParameterName(
            Sql.SingleNameExpr(SqlErrm));
    }
}
