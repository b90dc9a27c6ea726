/*
 * Rewrites the FOR clause of a PIVOT. A named column list with exactly one name becomes the
 * single-column form. A list with several names is kept and decorated as unsupported, and FOR
 * clauses of any other shape pass through unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPivotForClauseReplacer : OraSingleReplaceAstDelegate<SqlPivotForClause, SqlPivotForClause, OraToSnowContext>
    {
        const string MultipleColumn = "MULTIPLE COLUMN";

        protected override SqlPivotForClause NewNode(SqlPivotForClause node, OraToSnowContext ctx)
        {
            SqlPivotForClause pivotForClause;
            string warning = string.Empty;
            // Unsupported when we are referencing to several columns
            if(node.Columns is SqlPivotNameColumnList pivotNameColumnList)
            {
                // For example, FOR (a, b) is kept and flagged "MULTIPLE COLUMN".
                if(pivotNameColumnList.Columns.ColumnNames.Count > 1)
                {
                    warning = MultipleColumn;
                    pivotForClause = node;
                }
                else
                {
                    // This branch reads index 0, so it relies on the list holding at least one
                    // name. For example, FOR (a) becomes FOR a, which Copy puts into a copy of the
                    // original clause.
                    var newSingleColumn = SqlEmit.Instance.PivotSingleColumn(pivotNameColumnList.Columns.ColumnNames[0]);
                    pivotForClause = node.Copy(newSingleColumn);
                }
            }
            else
            {
                // Column shapes other than a named list are not inspected and get no warning.
                pivotForClause = node;
            }

            if (!string.IsNullOrEmpty(warning))
                EwiProcessor.AddEwiDecoration(
                    pivotForClause,
                    ctx,
                    IssueName.FunctionalityNotPresent,
                    CommentPos.Above,
                    warning);

            return pivotForClause;
        }
    }
}
