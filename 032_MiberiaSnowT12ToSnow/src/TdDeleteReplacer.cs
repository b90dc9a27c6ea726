/*
 * Converts a DELETE t ALL statement that has a table name and no FROM clause into either TRUNCATE
 * TABLE t or DELETE FROM t, chosen by the context's ReplaceDeleteAllToTruncate flag. Both paths
 * report any dropped modifier against the new statement and return true.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDeleteReplacer : TdBaseTopLevelQueryAstDelegate<TdDelete, ISqlStatement>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(TdDelete node, T12ToSnowReplacerContext context)
    {
        return !node.From.HasValue && node.TableName.HasValue && node.All.HasValue;
    }

    protected override bool ReplaceTopLevel(TdDelete node, T12ToSnowReplacerContext ctx, out ISqlStatement result)
    {
        if (ctx.ReplaceDeleteAllToTruncate)
        {
            var tableNames = new List<SqlName>();
            // The sequence holds exactly one table, the one named by the statement.
            tableNames.Add((SqlName)node.TableName);
            result = Sql.TruncateTableStatement(true, Sequence.Create<SqlName, SqlComma>(tableNames));
            TdIsolatedLoadingDiagnostics.ReportDroppedModifier(EwiProcessor, node, result, ctx);
            return true;
        }
        else
        {
            var args = new ArrayList<SqlFromElement>();
            if (node.TableName.HasValue)
            {
                args.Add(Sql.TableOrQueryFactor(node.TableName.Value));
            }

            // The table becomes the single FROM element of the new DELETE.
            result = TdEmit.Instance.Delete(null, from: Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(args)));

            // This runs after result is built because the diagnostic takes both the source node
            // and its replacement.
            TdIsolatedLoadingDiagnostics.ReportDroppedModifier(EwiProcessor, node, result, ctx);
            return true;
        }
    }
}
