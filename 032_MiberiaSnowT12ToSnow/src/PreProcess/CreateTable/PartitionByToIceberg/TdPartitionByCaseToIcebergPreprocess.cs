using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.PreProcess.CreateTable.PartitionByToIceberg
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdPartitionByCaseToIcebergPreprocess : BaseSearchAstDelegate<TdCaseN, T12PreProcessContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TdPartitionByCaseToIcebergPreprocess([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }
        /// <summary>
        /// Applies only when a migration data service was supplied and it targets Iceberg tables.
        /// IsSupportedPattern has a side effect, so it must stay last: short-circuiting ensures the
        /// column is decorated only for Iceberg targets.
        /// </summary>
        protected override bool IsApplicable(TdCaseN node, T12PreProcessContext ctx)
        {
            return migrationDataService is not null
                   && migrationDataService.TargetTableType == SfTableType.SnowflakeIceberg
                   && IsSupportedPattern(node, ctx);
        }

        /// <summary>
        /// Runs only after IsApplicable succeeded, so the CASE_N is marked valid only when every
        /// condition compares the same column.
        /// </summary>
        protected override void EnterNodeLogic(TdCaseN node, T12PreProcessContext ctx)
        {
            TdDecorations.SetValidPartitionByExpression(node, ctx.ItemInstance);
            TdDecorations.MarkAsValidPartitionByCase(node, ctx.ItemInstance);
        }

        /// <summary>
        /// Returns true only when all conditional expressions are EQ comparisons on the same column name.
        /// As a side effect, marks the common column as a partition-by expression via the decorator.
        /// </summary>
        private bool IsSupportedPattern(TdCaseN node, T12PreProcessContext context)
        {
            // Stays null until the first equality is seen. A CASE_N with no conditions leaves it
            // null and is accepted without decorating any column.
            SqlSingleNameExpr? partitionColumn = null;

            foreach (var expr in node.ConditionalExpressions)
            {
                // One non-equality or a different column rejects the whole expression. For
                // example, a = 1, a = 2 passes, while a = 1, b = 2 and a > 1 fail.
                if (expr is not SqlEql eq || !IsExpectedColumnEquals(ref partitionColumn, eq))
                {
                    return false;
                }
            }

            if (partitionColumn is not null)
            {
                TdDecorations.SetNameIsPartitionByExprToIceberg(
                    partitionColumn, context.ItemInstance);
            }
            return true;
        }

        /// <summary>
        /// Returns true when the left side of <paramref name="equals"/> is a single-name expression
        /// that matches the expected column. Initializes the expected column from the first equality.
        /// </summary>
        private bool IsExpectedColumnEquals(ref SqlSingleNameExpr? expectedColumn, SqlEql equals)
        {
            if (equals.Left is not SqlSingleNameExpr singleName)
            {
                return false;
            }

            string columnName = singleName.GetName();

            if (expectedColumn is null)
            {
                expectedColumn = singleName;
                return true;
            }

            // The comparison is case-insensitive, so A = 1, a = 2 counts as one column. The first
            // occurrence is the node that gets decorated.
            return columnName.Equals(expectedColumn.GetName(), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
