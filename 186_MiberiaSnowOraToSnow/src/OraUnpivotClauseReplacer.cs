/*
 * Adapts Oracle UNPIVOT clauses for Snowflake. A clause with a single unpivoted column is rebuilt
 * by Copy from the single column name, with Option.Empty as the second argument and null for the
 * rest. A list of several columns is returned unchanged and flagged MULTIPLE COLUMN. When an
 * include/exclude option is present, the clause is still rebuilt but flagged with the INCLUDE
 * NULLS message.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraUnpivotClauseReplacer :
        OraSingleReplaceAstDelegate<SqlUnpivotOperation, SqlUnpivotOperation, OraToSnowContext>
    {
        private const string MultipleColumn = "MULTIPLE COLUMN";
        private const string IncludeNulls = "INCLUDE NULLS";

        protected override bool IsApplicable(SqlUnpivotOperation node, OraToSnowContext context)
        {
            // Every UNPIVOT node is processed, with no filtering.
            return true;
        }

        protected override SqlUnpivotOperation NewNode(SqlUnpivotOperation node, OraToSnowContext ctx)
        {
            SqlUnpivotOperation result;
            string errorMessage = string.Empty;

            // Only the Value2 list form can name several columns, and such a list is left
            // untouched apart from the issue.
            if (node.UnpivotedColumns.HasValue2 && node.UnpivotedColumns.Value2.ColumnNames.Count() > 1)
            {
                errorMessage = MultipleColumn;
                result = node;
            }
            else
            {
                if (node.IncludeExclude.HasValue)
                {
                    errorMessage = IncludeNulls;
                }

                // Extract the single SqlName from the Choice
                SqlName singleColumn = node.UnpivotedColumns.HasValue1
                    ? node.UnpivotedColumns.Value1
                    : node.UnpivotedColumns.Value2.ColumnNames[0];

                result = node.Copy(
                    null,
                    Zenletia.Common.AST.Option.Empty,
                    singleColumn,
                    null,
                    null,
                    null,
                    null
                );
            }

            // An empty message means no issue; otherwise a single FUNCTION_NOT_SUPPORTED
            // decoration carries whichever message was set.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.FUNCTION_NOT_SUPPORTED, 
                    Zenletia.Common.AST.CommentPos.Prefix, errorMessage);
            }

            return result;
        }
    }
}
