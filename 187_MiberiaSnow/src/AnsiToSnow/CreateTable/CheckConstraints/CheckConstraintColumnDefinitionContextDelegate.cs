/*
 * Flags the shared ToSnowContext while the children of a column definition that carries at least
 * one column-level CHECK constraint are visited. Before the children it raises
 * IsInsideCheckConstraint and clears PendingCheckConstraintDisableRemoved. Because that pending
 * flag starts false, it can only be true afterwards if something during the children's traversal
 * set it. In that case AfterChildren attaches EWI _00139 above the column with the argument
 * "DISABLE", and both flags are reset so the next column starts clean.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints;
using Constants = Miberia.Snow.Constants.Statics;

[Export(Constants.TSqlToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.OraToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.T12ToSqlSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SyToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class CheckConstraintColumnDefinitionContextDelegate : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, ToSnowContext>
{
    protected override bool IsApplicable(SqlColumnDefinition node, ToSnowContext ctx)
    => HasCheckConstraintOption(node);

    protected override void BeforeChildren(SqlColumnDefinition node, ToSnowContext ctx)
    {
        ctx.IsInsideCheckConstraint = true;
        ctx.PendingCheckConstraintDisableRemoved = false;
    }

    protected override void AfterChildren(SqlColumnDefinition node, ToSnowContext ctx)
    {
        if (ctx.PendingCheckConstraintDisableRemoved)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName._00139, CommentPos.Above, "DISABLE");
            // Cleared here so the warning is added only once for this column.
            ctx.PendingCheckConstraintDisableRemoved = false;
        }
        ctx.IsInsideCheckConstraint = false;
    }

    private static bool HasCheckConstraintOption(SqlColumnDefinition node)
    => node.ColumnOptions.OfType<SqlCheckColumnConstraint>().Any();
}
