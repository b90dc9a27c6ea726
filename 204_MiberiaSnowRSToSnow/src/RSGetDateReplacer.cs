/*
 * Rewrites a GETDATE call as an explicit cast of GETDATE to DATE or TIME, but only inside a column
 * definition whose type name is DATE or TIME, compared without regard to case. Both IsApplicable
 * and NewNode get that type name from GetDateType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSGetDateReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlExplicitCast, RSToSnowContext>
{
    protected override object SelectionKey => "GETDATE";

    private static HashSet<string> TypesToCast { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        "DATE",
        "TIME"
    };

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Outside a column definition, GetDateType returns an empty string, which is not in the
        // set, so the call is left alone.
        return TypesToCast.Contains(GetDateType(ctx));
    }

    protected override SqlExplicitCast NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Any accepted type other than TIME can only be DATE, so DATE is the fallback.
        var sqlDateTimeType = GetDateType(ctx).Equals("TIME", StringComparison.OrdinalIgnoreCase)
            ? Sql.DateTimeType(Sql.Time())
            : Sql.DateTimeType(Sql.Date());

        var functionExpr = node.Copy(Sql.SingleNameExpr(Sql.Ident("GETDATE")), null, ctx);
        // Example: GETDATE() under a TIME column becomes CAST(GETDATE() AS TIME).
        return Sql.ExplicitCast(functionExpr, sqlDateTimeType);
    }

    private static string GetDateType(RSToSnowContext ctx)
    {
        // Takes the first column definition among the node's ancestors.
        var parent = ctx.GetParents().FirstOfType<SqlColumnDefinition>(ctx);
        if (parent == null)
        {
            return string.Empty;
        }

        var dataType = parent.ColumnType.Value;
        return dataType.GetName(NameFormat.SimpleQualified);
    }
}
