/*
 * Strips constraint names for thirteen source dialects. Each applicable
 * SqlConstraintNameDefinition is replaced by null, and EWI _00338 is attached to its parent with
 * the dropped name and a label for the kind of constraint it named. This replacer leaves the
 * parent constraint in place; only the name goes.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.AnsiToSnow.CreateTable;

/// <summary>
/// Removes the constraint name from a database object definition
/// </summary>
[Export(Constants.Statics.BqToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.DbxToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.SparkToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.HvToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.RsToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.SyToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.TSqlToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Statics.OraToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlConstraintNameDefinitionReplacer
    : SingleReplaceAstDelegate<SqlConstraintNameDefinition, SqlConstraintNameDefinition, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    /// <summary>
    /// Applies only when the ancestor chain contains an ISqlConstraintNameDefinition.
    /// </summary>
    protected override bool IsApplicable(SqlConstraintNameDefinition node, ToSnowContext ctx) =>
        ctx.GetParents().HasOfType<ISqlConstraintNameDefinition>(ctx);

    protected override SqlConstraintNameDefinition NewNode(SqlConstraintNameDefinition node, ToSnowContext ctx)
    {
        // The label depends on the direct parent. For CONSTRAINT df_qty DEFAULT 0 the arguments
        // become df_qty and DEFAULT EXPRESSION CONSTRAINT. Any parent other than a default or null
        // constraint gets plain CONSTRAINT.
        var constraintName = ctx.Parent switch
        {
            SqlDefaultColumnConstraint _ => "DEFAULT EXPRESSION CONSTRAINT",
            SqlNullColumnConstraint _ => "NULL OR NOT NULL CONSTRAINT",
            _ => "CONSTRAINT"
        };

        var args = new[] { node.Name.GetName(NameFormat.Simple), constraintName };

        // The EWI goes on the parent, not on this node, because the node is replaced by null just
        // below.
        EwiProcessor.AddEwiDecoration(ctx.Parent, ctx, Issues.IssueName._00338, CommentPos.Left, args);
        return null;
    }
}
