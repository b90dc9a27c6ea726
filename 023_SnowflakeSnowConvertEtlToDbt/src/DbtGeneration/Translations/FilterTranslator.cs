/*
 * Turns a Filter transformation into a dbt intermediate query: a SELECT of the filter's translated
 * output columns FROM the incoming model, WHERE the filter predicate. The base class builds a plan
 * and then the predicate from it, and this class supplies the callback that translates each
 * expression in the filter's context.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Translates Filter transformations.
    ///
    /// Emits the filter predicate directly as a WHERE clause over the
    /// incoming model.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class FilterTranslator : InfPcFilterTranslatorBase
    {
        private readonly ILogger logger;

        /// <summary>
        /// MEF importing constructor; a null logger throws ArgumentNullException at construction.
        /// </summary>
        [ImportingConstructor]
        public FilterTranslator(ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        protected override ITranslationResult[] Translate(
            FilterTransformation filter,
            IEtlIrToDbtContext ctx)
        {
            logger.LogDebug(
                "Translating Filter transformation: {TransformationName}",
                filter.Name);

            var plan = BuildFilterPlan(filter, logger);

            logger.LogDebug(
                "Creating filter transformation model for: {TransformationName}",
                filter.Name);

            // The incoming entity's element feeds both column translation and the FROM clause,
            // with its name passed to the FROM clause as well.
            var sourceNode = ctx.GetIncomingEntity(filter);
            var sourceNodeName = sourceNode.Element.Name;

            var projectedColumns = InformaticaPowerCenterTranslatorHelper.TranslateColumns(
                filter.OutputColumns,
                filter,
                ctx,
                sourceNode.Element);

            // Each expression the base builder hands to the callback is translated against the
            // filter's output columns and variable references.
            var effectivePredicate = BuildFilterPredicate(
                plan,
                expr => TranslateExpression(expr, ctx, filter.OutputColumns, filter.VariableReferences),
                logger);

            var whereClause = Sql.WhereClause(effectivePredicate);

            // When no source model name resolves, NotFoundPlaceholder is used so the query is
            // still built.
            var fromClause = CreateSimpleFromClause(
                GetSourceModelName(ctx, filter.OutputColumns, filter) ?? NotFoundPlaceholder,
                sourceNode.Element,
                ctx,
                sourceNodeName);

            // Clauses are listed FROM then WHERE, the order they take in the SELECT body.
            var body = Sql.SelectBody(
                columns: projectedColumns.ToArray(),
                selectBodyClauses: new SqlSelectBodyClause[] { fromClause, whereClause });

            var select = Sql.Select(body);

            logger.LogDebug(
                "Successfully generated filter model for transformation: {TransformationName}",
                filter.Name);

            var modelName = ctx.GetModelName(filter);
            var metadata = new DbtArtifactMetadata();

            // The metadata is left empty, and the filter yields a single result under its
            // context-assigned model name.
            ITranslationResult result = new IntermediateQueryForDbt(
                select,
                modelName,
                filter,
                metadata);

            return new[] { result };
        }
    }
}
