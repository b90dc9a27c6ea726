/*
 * Inside a FORALL pattern with the Default transformation, rewrites a DELETE into a Snowflake
 * DELETE that keeps its FROM and WHERE and adds a USING clause over a subquery from the imported
 * select builder. EnterNode records the target table in the context, and NewNode reads the context
 * and then clears that table. The table name therefore exists only between entering the node and
 * building its replacement.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllDefaultDeleteReplacer
    : OraToSSSingleReplaceAstDelegate<SqlDeleteStatement, Miberia.SnowFlake.Sql.Ast.SfDelete, OraForAllToSnowContext>
{
    private readonly IForAllSelectBuilder ForAllSelectBuilder;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// The builder is supplied through composition, and AllowDefault lets the import be absent.
    /// </summary>
    [ImportingConstructor]
    public OraToSSForAllDefaultDeleteReplacer([Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder)
    {
        ForAllSelectBuilder = forAllSelectBuilder;
    }

    protected override bool CustomIsApplicable(SqlDeleteStatement node, OraForAllToSnowContext context)
        => context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Default;

    protected override void EnterNode(SqlDeleteStatement node, OraForAllToSnowContext ctx)
    {
        // The target is recorded only when FROM has exactly one table and that table is a name
        // reference. A missing FROM makes the comparison false, and two tables leave the target
        // unset.
        if (node.FromClause.Value?.Tables.Count == 1
            && node.FromClause.Value?.Tables.FirstOrDefault() is Miberia.Ora.Sql.Ast.OraNameObjectReference nameObject)
        {
            ctx.DeleteTargetTable = nameObject.Name;
        }
        base.EnterNode(node, ctx);
    }

    protected override Miberia.SnowFlake.Sql.Ast.SfDelete NewNode(SqlDeleteStatement node, OraForAllToSnowContext ctx)
    {
        // The context passed here still holds the DeleteTargetTable set in EnterNode.
        var tableIndexGenerator = ForAllSelectBuilder.GetTableIndexGenerator(ctx);
        var derivedTable = Sql.SubQuery(tableIndexGenerator);
        var deleteUsing = Sql.Using(true, Sequence.Create<ISqlUsingItem, SqlComma>(Sql.UsingItem(derivedTable)), true);
        var dele = Sf.Delete((SqlFromClause)node.FromClause, deleteUsing, (SqlWhereClause)node.Where);
        // Clearing the table keeps a later DELETE from seeing this statement's table.
        ctx.DeleteTargetTable = null;
        return dele;
    }
}
