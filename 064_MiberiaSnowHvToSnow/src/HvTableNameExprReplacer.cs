/*
 * Requalifies table names that appear as name expressions, using HvNameProvider and the custom
 * schema and database settings on the context. IsApplicable skips CTE names, names the symbol
 * resolver does not know as tables, names with more than two parts, and names the provider leaves
 * unchanged. NewNode repeats the provider call to build the replacement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvTableNameExprReplacer : SingleReplaceAstDelegate<SqlExprName, SqlExprName, HvToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlExprName node, HvToSnowContext context)
    {
        var oldName = node.GetName(NameFormat.SimpleQualified);
        var oldNameParts = node.Names.Count();


        // A missing SymbolResolver or CtesNames compares as not true. So with no resolver, no name
        // counts as a table and the node is skipped.
        var isTable = context.SymbolResolver?.IsTable(oldName) == true;
        var isCte = context.CtesNames?.Contains(oldName) == true;

        if (isCte || !isTable)
        {
            return false;
        }

        // Names with three or more parts, such as db.schema.t, are kept as written; only one- and
        // two-part names go on.
        if (oldNameParts > 2)
        {
            return false;
        }

        // Missing settings are passed as empty strings so the provider never receives null.
        var nameProvider = new HvNameProvider(context.CustomSchemaName ?? string.Empty, context.CustomDatabaseName ?? string.Empty, context.CustomSchemaNameFromTag ?? string.Empty, context.UseExistingNameQualification);
        var newName = nameProvider.GetNewName(node, context.IsScript);

        var oldNameStr = node.GetName(NameFormat.SimpleQualified);
        var newNameStr = newName.GetName(NameFormat.SimpleQualified);

        // The match is ordinal and case-sensitive. A node is replaced only when the provider
        // actually produces different text.
        return string.Compare(oldNameStr, newNameStr, StringComparison.Ordinal) != 0;
    }

    protected override SqlExprName NewNode(SqlExprName node, HvToSnowContext ctx)
    {
        // The provider is built with the same arguments as in IsApplicable, so NewNode computes
        // the same new name that was compared there.
        var nameProvider = new HvNameProvider(ctx.CustomSchemaName ?? string.Empty, ctx.CustomDatabaseName ?? string.Empty, ctx.CustomSchemaNameFromTag ?? string.Empty, ctx.UseExistingNameQualification);
        var newName = nameProvider.GetNewName(node, ctx.IsScript);

        // The whole qualified text of the new name is placed in one identifier inside a
        // single-name expression, not kept as separate name parts.
        var newIdent = Sql.Ident(newName.GetName(NameFormat.SimpleQualified));
        var result = Sql.SingleNameExpr(newIdent);

        return result;
    }
}
