/*
 * Collects generated-column start values for the table currently being created. Visit turns the
 * generated-clause info held in ctx.GeneratedColumnDefinitionInfo into a column name and a
 * computed start value. It registers the result with the optional TablesInformationHelper when
 * ctx.CurrentObjectName holds a table name, which the CREATE TABLE pre-process sets. ExitNode
 * clears that context info so it does not carry over to the next column.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgColumnDefinitionPreprocess : BaseSearchAstDelegate<SqlColumnDefinition, PgToSnowPreProcessContext>
    {

        private readonly TablesInformationHelper TablesInformationHelper;

        [ImportingConstructor]
        public PgColumnDefinitionPreprocess([Import(AllowDefault = true)] TablesInformationHelper tablesInformationHelper)
        {
            TablesInformationHelper = tablesInformationHelper;
        }

        protected override void Visit(SqlColumnDefinition node, PgToSnowPreProcessContext ctx)
        {
            var generatedColumnDefinition = GetInfoFromGeneratedClause(node, ctx);

            if (!string.IsNullOrEmpty(ctx.CurrentObjectName) && generatedColumnDefinition != null)
            {
                // The helper is imported with AllowDefault, so it may be null, and registration is
                // then skipped.
                TablesInformationHelper?.AddGeneratedSequenceForTable(ctx.CurrentObjectName, generatedColumnDefinition);
            }
        }

        protected override void ExitNode(SqlColumnDefinition node, PgToSnowPreProcessContext ctx)
        {
            ctx.GeneratedColumnDefinitionInfo = null;
            base.ExitNode(node, ctx);
        }

        private ColumnGeneratedProcessedInfo GetInfoFromGeneratedClause(SqlColumnDefinition node, PgToSnowPreProcessContext ctx)
        {
            // Returns null for a column with no generated-clause info, which Visit treats as
            // nothing to record.
            if (ctx.GeneratedColumnDefinitionInfo == null) return null;

            var startValue = ctx.GeneratedColumnDefinitionInfo.CalculateDefaultStartValue();

            return new ColumnGeneratedProcessedInfo()
            {
                ColumnName = node.ColumnName.GetName(NameFormat.SimpleQualified),
                StartValue = startValue,
            };
        }

    }

}
