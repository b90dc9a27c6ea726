/*
 * Rewrites an Oracle CREATE TABLE AS subquery clause into a copy that Snowflake can accept. When a
 * column name list is present, each Oracle CTAS column-name wrapper is unwrapped to its inner name
 * and marked with a correctness EWI on its right. Other names pass through in their original
 * order, and the rebuilt list replaces the original one.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAsSubqueryClauseReplacer : OraSingleReplaceAstDelegate<OraAsSubqueryClause, OraAsSubqueryClause, OraToSnowContext>
{
    /// <summary>
    /// Keeps the CTAS column list but strips Oracle-only table options and the WITH [NO] DATA option, keeping AS.
    /// </summary>
    protected override OraAsSubqueryClause NewNode(OraAsSubqueryClause node, OraToSnowContext ctx)
    {
        var newColumnList = node.ColumnNameList;
        // Without a column list the Option stays empty and is passed to Copy as it is.
        if (newColumnList.HasValue)
        {
            var replacedElements = new List<SqlName>();
            foreach (var columnName in newColumnList.Value.ColumnNames)
            {
                if (columnName is OraCtasColumnName ctasColumnName)
                {
                    // The EWI decorates the inner name that is kept, so it survives in the output.
                    // For example, a list (a, b) where only a is a CTAS wrapper yields (a, b) with
                    // one EWI on a.
                    this.EwiProcessor.AddEwiDecoration(ctasColumnName.Name, ctx, IssueName.CorrectnessOfCtasColumnName, CommentPos.Right);
                    replacedElements.Add(ctasColumnName.Name);
                }
                else
                {
                    replacedElements.Add(columnName);
                }
            }

            newColumnList = Option.New(SqlEmit.Instance.ColumnNameList(replacedElements));
        }
        // aas: true sets the AS keyword whatever the source had, and the table subquery is carried
        // over unchanged.
        return node.Copy(
            columnNameList: newColumnList,
            blockchainClause: Option.Empty,
            defaultCollation: Option.Empty,
            onCommitDefinition: Option.Empty,
            onCommitRows: Option.Empty,
            usageQueue: Option.Empty,
            properties: Option.Empty,
            aas: true,
            tableSubquery: node.TableSubquery,
            withOrWithoutData: Option.Empty,
            trackerTokenSource: ctx);
    }
}
