/*
 * Replaces a Hive unique constraint that carries a DISABLE option with a standard unique
 * constraint without it. This happens only in Selective hybrid-table mode, and only when the
 * enclosing CREATE TABLE will be converted to a hybrid table. IsApplicable checks for the option
 * first, and ShouldStripDisableOption then consults the migration data service and the
 * hybrid-table converter.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Hv.Sql.Ast;
using Zenletia.Common.Tools;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Strips the Hive "DISABLE NOVALIDATE" option from unique constraint definitions
    /// of tables that are converted to hybrid tables.
    /// Restricted to HybridTableConversionMode.Conditional.
    /// </summary>
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    public class HvUniqueConstraintDefinitionReplacer : SingleReplaceAstDelegate<HvUniqueConstraintDefinition, SqlUniqueConstraintDefinition, HvToSnowContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public HvUniqueConstraintDefinitionReplacer(
            IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(HvUniqueConstraintDefinition node, HvToSnowContext ctx)
        {
            return node.DisableOption.HasValue
                && ShouldStripDisableOption(ctx);
        }

        /// <summary>
        /// The unique keyword, column list and overlaps specification are carried over. The
        /// parentheses are passed as flags that record whether the Hive node had them.
        /// </summary>
        protected override SqlUniqueConstraintDefinition NewNode(
            HvUniqueConstraintDefinition node,
            HvToSnowContext ctx)
        {
            // Reconstruct the node without the Hive-only DISABLE option.
            // SqlUniqueConstraintDefinition already models all remaining standard parts.
            return SqlEmit.Instance.UniqueConstraintDefinition(
                node.Unique,
                node.Lpar.HasValue,
                node.ColumnList,
                node.OverlapsSpecification.Value,
                node.Rpar.HasValue
            );
        }

        private bool ShouldStripDisableOption(HvToSnowContext ctx)
        {
            // Any mode other than Selective leaves the constraint as it is.
            if (migrationDataService.HybridTableConversionMode != Miberia.Snow.Constants.HybridTableConversionMode.Selective)
            {
                return false;
            }

            // A constraint with no SqlCreateTable among its parents has no table to convert, so
            // the option is kept.
            var createTable = ctx.GetParents().FirstOfType<SqlCreateTable>(ctx);
            if (createTable is null)
            {
                return false;
            }

            return HybridTableCreateTableConverter.WillConvert(createTable, migrationDataService, ctx);
        }
    }
}
