using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites qualified references to <c>VOLATILE</c> tables as <c>&lt;schema&gt;_&lt;table&gt;</c> when <see cref="T12ToSnowReplacerContext.CustomSchemaName"/> is set.
/// </summary>
[Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdVolatileMemberAccessRenameReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlQualifiedNameExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
    {
        // Only apply this transformation when targeting a custom schema.
        if (string.IsNullOrEmpty(context.CustomSchemaName))
        {
            return false;
        }

        // Check if this is a volatile table using the Decoration API
        var volatileTableName = node.GetVolatileTableName(context.ItemInstance);
        return volatileTableName != null;
    }
    /// <summary>
    /// For schema s and volatile table t, s.t.col becomes s_t.col; the right side is kept as is.
    /// </summary>
    protected override SqlQualifiedNameExpr NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
    {
        // Get the volatile table name
        var volatileTableName = node.GetVolatileTableName(ctx.ItemInstance);
        
        // Create schema_volatiletable name
        var newSchemaName = ctx.CustomSchemaName + "_" + volatileTableName;
        var newSchemaIdent = Sql.Ident(newSchemaName);
        
        // Create new qualified name: schema_table.
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(newSchemaIdent),
            node.Right
        );
    }
}
