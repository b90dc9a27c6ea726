/*
 * Requalifies table names in table-or-query factors through HvNameProvider. It follows the same
 * skip rules as HvTableNameExprReplacer, except that there is no symbol-table check for being a
 * table. NewNode rebuilds the factor with the new structured name and carries the old name's
 * decorations over to it.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvTableNameReplacer : SingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, HvToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, HvToSnowContext context)
    {
        // A factor without a TableOrQuery has no name to rewrite.
        if (node.TableOrQuery is null)
        {
            return false;
        }

        var oldName = node.TableOrQuery.GetName(NameFormat.SimpleQualified);
        var oldNameParts = node.TableOrQuery.Names.Count();
        // A missing CtesNames set counts as no CTE names.
        var isCte = context.CtesNames?.Contains(oldName) == true;

        if (isCte)
        {
            return false;
        }

        // Names of three or more parts are left unchanged; only one- and two-part names are
        // requalified.
        if (oldNameParts > 2)
        {
            return false;
        }

        // Missing settings become empty strings, matching the arguments NewNode uses.
        var nameProvider = new HvNameProvider(context.CustomSchemaName ?? string.Empty, context.CustomDatabaseName ?? string.Empty, context.CustomSchemaNameFromTag ?? string.Empty, context.UseExistingNameQualification);
        var newName = nameProvider.GetNewName(node.TableOrQuery, context.IsScript);

        var oldNameStr = node.TableOrQuery.GetName(NameFormat.SimpleQualified);
        var newNameStr = newName.GetName(NameFormat.SimpleQualified);

        // Ordinal comparison of the qualified text; an unchanged name is not replaced.
        return string.Compare(oldNameStr, newNameStr, StringComparison.Ordinal) != 0;
    }

    protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, HvToSnowContext ctx)
    {
        var nameProvider = new HvNameProvider(ctx.CustomSchemaName ?? string.Empty, ctx.CustomDatabaseName ?? string.Empty, ctx.CustomSchemaNameFromTag ?? string.Empty, ctx.UseExistingNameQualification);
        var newName = nameProvider.GetNewName(node.TableOrQuery, ctx.IsScript);

        // The builder starts from the existing factor, so only TableOrQuery changes and the
        // factor's other parts are kept.
        var builder = new SqlTableOrQueryFactor.Builder(node);
        builder.TableOrQuery = newName;
        // Decorations on the old name are copied onto the new one so they are not lost with the
        // replaced node.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(builder.TableOrQuery, node.TableOrQuery, true);
        return builder.Build();
    }
}
