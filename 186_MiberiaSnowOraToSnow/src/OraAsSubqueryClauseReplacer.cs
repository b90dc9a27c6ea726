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
    /// Keeps the CTAS column list but strips Oracle-only table options and forces WITH DATA.
    /// </summary>
    protected override OraAsSubqueryClause NewNode(OraAsSubqueryClause node, OraToSnowContext ctx)
    {
        var newColumnList = node.ColumnNameList;
        if (newColumnList.HasValue)
        {
            var replacedElements = new List<SqlName>();
            foreach (var columnName in newColumnList.Value.ColumnNames)
            {
                // CTAS column names are unwrapped to their bare name and flagged, because the name
                // alone may not carry the original column's meaning.
                if (columnName is OraCtasColumnName ctasColumnName)
                {
                    this.EwiProcessor.AddEwiDecoration(ctasColumnName.Name, ctx, IssueName.CorrectnessOfCtasColumnName, CommentPos.Right);
                    replacedElements.Add(ctasColumnName.Name);
                }
                else
                {
                    replacedElements.Add(columnName);
                }
            }

            // Rebuilt only when a column list exists; an absent list stays empty.
            newColumnList = Option.New(SqlEmit.Instance.ColumnNameList(replacedElements));
        }
        return node.Copy(
            columnNameList: newColumnList,
            blockchainTableClause: Option.Empty,
            relationalTableDefaultCollation: Option.Empty,
            tableOnCommitDefinition: Option.Empty,
            tableOnCommitRows: Option.Empty,
            usageQueue: Option.Empty,
            physicalAndTableProperties: Option.Empty,
            withData: true,
            tableSubquery: node.TableSubquery,
            dataFillingOption: Option.Empty,
            ctx);
    }
}
