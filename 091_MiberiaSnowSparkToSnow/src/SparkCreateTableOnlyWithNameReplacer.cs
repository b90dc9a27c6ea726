/*
 * Marks CREATE TABLE statements that give only a table name. A statement matches only when it has
 * no contents source, no create options and no properties. The node stays unchanged, with the
 * SparkTableNameOnlyCreation issue attached, and the delegate runs at low priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Snow.SparkToSnow;

[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SparkCreateTableOnlyWithNameReplacer
    : TopLevelUnitReplaceAstDelegate<SqlCreateTable, SqlCreateTable, SparkToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlCreateTable node, SparkToSnowContext context)
    {
        var contents = node.TableContentsSource;

        // All three must be empty; any column source, option or property keeps this delegate from
        // applying.
        return !contents.HasValue && node.CreateTableOptions.IsEmpty && node.PropertiesOptions.IsEmpty; 
    }

    protected override bool ReplaceTopLevel(SqlCreateTable node, SparkToSnowContext ctx, out SqlCreateTable result)
    {
        // The result is the same node, not a copy, so the decoration lands on the original.
        result = node;

        EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.SparkTableNameOnlyCreation);
        // Returning true reports the replacement as done even though the tree is unchanged.
        return true;
    }

}
