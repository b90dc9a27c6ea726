/*
 * Rewrites a SQL name into a newly qualified name when its parent node is one of a fixed set of
 * statements or targets, such as DELETE, CREATE TABLE/VIEW/FUNCTION/PROCEDURE, insert/update/merge
 * targets, DROP, ALTER and RENAME. A simple name that contains a bash variable is first rebuilt
 * through the variable transformer. A TdNameProvider built from the context's custom schema and
 * database settings then produces the final name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;


namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdApplyDataBaseSchemaNameReplacer : TdSingleReplaceAstDelegate<SqlName, SqlName, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Tenth;

    protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context)
    {
        return ShouldApply(context.Parent);
    }

    protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx)
    {
        var name = node;
        var oldName = node.GetName(NameFormat.NoAlias);

        // Only unqualified names go through the bash-variable rewrite; qualified names reach the
        // provider unchanged.
        if ( (node is SqlSimpleName) &&
            TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(oldName, ctx))
        {
            name = Sql.SimpleName(TdsToSnowBashVariableReplacingUtils.TransformIdentifier(oldName, ctx));
            
        }

        // A new provider is built for each node, and a null tag-derived schema name is passed as
        // an empty string.
        var nameProvider = new TdNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName,
            ctx.CustomSchemaNameFromTag ?? "", ctx.UseExistingNameQualification,  ctx.DisplaceDatabaseAsSchema);

        return nameProvider.GetNewName(name, ctx.IsScript);
    }

    private bool ShouldApply(ICompound node)
    {
        if (node is TdDelete or SqlCreateTable or SqlCreateFunction or SqlCreateView or SqlInsertionTargetName
            or SqlUpdateTargetName or SqlMergeTargetName or SqlCreateProcedure or TdDropTable or TdCreateMacro
            or SqlAlterTableStatement or TdAlterOptionsRename or TdRenameTable
            or SqlReferencedTableAndColumns)
        {
            return true;
        }
        return false;
    }
}
