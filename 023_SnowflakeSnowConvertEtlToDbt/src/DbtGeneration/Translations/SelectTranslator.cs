/*
 * Translates a select transformation into a dbt model that selects its output columns by bare name
 * from a table reference to the incoming source model. When the transformation treats duplicate
 * keys as errors, an issue marking that setting as unsupported is attached to the query, which is
 * still emitted.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SelectTranslator : BaseGenericTransformationTranslator<SelectTransformation>
    {
        public override string TypeNameToApplyTo => typeof(SelectTransformation).FullName;
        protected override ITranslationResult[] Translate(SelectTransformation transformation, IEtlIrToDbtContext ctx)
        {
            // If the source model name can't be resolved, NotFoundPlaceholder is used so a table
            // reference is still built.
            var sourceFactor = CreateTableRef(GetSourceModelName(ctx, transformation.Columns, transformation) ?? NotFoundPlaceholder, ctx.GetIncomingModelKind(transformation), ctx);

            var fromClauseForTranslation = Sql.FromClause(true, [sourceFactor]);

            // Output columns are unqualified, so each name must be unambiguous in the single
            // source.
            var columnExpressions = transformation.OutputColumns
                .Select(c => Sql.SingleNameExpr(c.Name));

            var selectBody = Sql.SelectBody(null, [.. columnExpressions], [fromClauseForTranslation]);

            var selectModelQuery = Sql.Select(selectBody);

            if (transformation.TreatDuplicateKeysAsError)
            {
                selectModelQuery = ctx.AddIssueToElement(selectModelQuery, Miberia.Snow.Issues.IssueName.SSISCacheTreatDuplicateKeysAsErrorNotSupported, transformation.Name);
            }

            var modelName = ctx.GetModelName(transformation);

            return [new IntermediateQueryForDbt(selectModelQuery, modelName, transformation, new DbtArtifactMetadata())];
        }
    }
}
