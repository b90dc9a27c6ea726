/*
 * Turns a top-level T-SQL BULK INSERT into a Snowflake COPY INTO, for both the TSql and Sy
 * pipelines. If an enclosing statement handler has put a bulk-insert manager on the context, the
 * manager builds the COPY INTO under a generated name, and the original WITH options are marked as
 * migrated. Otherwise, the COPY INTO reads from a placeholder @tempStage path built from the data
 * file's name and carries an EWI. In both cases, a target table found in the check-constraint
 * registry gets one more EWI.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBulkInsertReplacer
    : TopLevelUnitReplaceAstDelegate<TSqlBulkInsert, SfCopyInto, TSqlToSnowContext>
{
    protected override bool ReplaceTopLevel(
        TSqlBulkInsert node,
        TSqlToSnowContext ctx,
        out SfCopyInto result)
    {
        if (ctx.BulkInsertManager != null)
        {
            // The WITH options are read from ctx.OriginalNode, the untransformed BULK INSERT, not
            // from node.
            var originalNode = (TSqlBulkInsert)ctx.OriginalNode;
            result = ctx.BulkInsertManager.MapBulkInsert(node, ctx, ctx.NameGenerator.GenerateName());
            var optWith = originalNode.With;
            var with = optWith.Value;
            if (with != null)
            {
                with.MarkTransformation(
                    ctx,
                    AssessmentStatus.Migrated, false,
                    true);
            }
        }
        else
        {
            // Trim removes the single quotes around the literal before the file name is taken from
            // the path.
            var fileName = CrossPlatformPath.GetFileName(node.DataFile.Literal.Text.Trim('\''));
            var stagePath = SfEmit.Instance.CopyIntoStagePath(SfEmit.Instance.AtName("@tempStage"), true, fileName);
            result = SfEmit.Instance.CopyInto(node.ObjectName, stagePath, null, null);
            // This EWI marks @tempStage as a placeholder stage path to be replaced.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CopyIntoStagePathPlaceholder);
        }

        // An unnamed object gives an empty name, which skips the symbol lookup, but the registry
        // check below still runs with a null symbol.
        var tableName = node.ObjectName?.GetName(NameFormat.Original) ?? string.Empty;
        var tableSymbol = !string.IsNullOrEmpty(tableName)
            ? ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol>(tableName)
            : null;
        // The comparison with true treats a missing registry, or a missing resolver's schema, as
        // not registered.
        if (ctx.TablesWithCheckConstraintsRegistry?.Contains(tableSymbol, tableName, ctx.SymbolResolver?.DefaultSchema) == true)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OracleEnableValidateDisableValidateConsSemantics);
        }
        return true;
    }
}
