using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Static factory that creates <see cref="DbtIntermediateModel"/> instances
/// from raw SQL AST nodes, post-processing artifacts (NORVEVEX placeholder removal,
/// Jinja reference replacement, trailing semicolon stripping, materialization
/// promotion) on the final rendered SQL.
/// </summary>
public static class IntermediateModelFactory
{
    /// <summary>
    /// Builds the intermediate model from a query artifact. A raw override wins over the AST; a
    /// null materialization may be promoted to view when hooks reference the model.
    /// </summary>
    public static DbtIntermediateModel CreateModel(
        IIntermediateQueryForDbt query,
        IEtlIrToDbtContext context
    )
    {
        string sqlContent;

        // If the artifact carries an explicit rendered body, use it verbatim
        // and skip the formatting pipeline, including the placeholder and
        // config() preamble handling below.
        if (query is IntermediateQueryForDbt { RawContentsOverride: { } rawOverride })
        {
            sqlContent = DbtSqlFormatter.StripTrailingSemicolon(rawOverride);
        }
        else
        {
            sqlContent = DbtSqlFormatter.StripTrailingSemicolon(
                DbtSqlFormatter.FormatSqlQuery(query.SqlQueryAst, context.Logger)
            );

            // Post-process NORVEVEX placeholders and Jinja references
            if (query is IntermediateQueryForDbt { VariablePlaceholderReplacements: { Count: > 0 } placeholders })
            {
                // NORVEVEX placeholder comments are removed before the Jinja map is applied, and only
                // when there is at least one replacement.
                sqlContent = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(sqlContent, placeholders.Count);
                sqlContent = SqlPlaceholderUtils.ApplyPlaceholderJinjaMap(sqlContent, placeholders);
            }

            // Prepend config() preamble if present
            if (query is IntermediateQueryForDbt { JinjaConfigPreamble: { } preamble })
            {
                // The config() preamble goes first so it stays at the head of the model, above the
                // formatted SQL.
                sqlContent = preamble + "\n" + sqlContent;
            }
        }

        // Promote to "view" when other hooks reference this model via {{ ref() }}.
        var effectiveMaterialization = query.Metadata.Materialization;
        // An explicit materialization from metadata is never overridden; only an unset one is
        // promoted.
        if (effectiveMaterialization is null)
        {
            // Derive the model name the same way DbtIntermediateModel constructor does
            var modelName = DbtIntermediateModel.FormatModelName(
                string.IsNullOrEmpty(query.OverrideName)
                    ? context.GetModelName(query.Transformation)
                    : query.OverrideName);

            // A null project generation context counts as "not referenced", so the materialization
            // stays null.
            if (context.ProjectGenerationContext?.IsModelHookReferenced(modelName) == true)
            {
                effectiveMaterialization = DbtModelMaterialization.View;
            }
        }

        return new DbtIntermediateModel(
            query.Transformation,
            context,
            query.Metadata.Tags,
            sqlContent,
            query.Metadata.PreHook,
            query.Metadata.PostHook,
            query.OverrideName,
            effectiveMaterialization
        );
    }
}
