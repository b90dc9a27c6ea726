/*
 * Turns a row-count transformation into a dbt view model that passes each input column through
 * unchanged, plus a pre-hook that stores a row count in the transformation's output variable
 * through a macro call. Translate builds a WITH query whose CTE comes from the input and selects
 * every column through the source alias. GetPreHookContents resolves the incoming model's ref
 * name, records it on the shared project generation context as hook-referenced, and renders the
 * macro call.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Templates;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class RowCountTransformationTranslator : BaseEtlElementTranslator
    {
        public override string TypeNameToApplyTo => typeof(RowCountTransformation).FullName;
        public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
        {
            var inputCte = CreateCteFromInput(transformation, ctx);

            var selectList = new List<SqlExpr>();
            foreach (var column in transformation.Columns)
            {
                // Each column is qualified with the source alias so it resolves against the
                // aliased source in the FROM clause built below.
                selectList.Add(Sql.QualifiedNameExpr(Sql.SingleNameExpr(SourceDataAlias), Sql.SingleNameExpr(column.Name)));
            }

            var selectBody = Sql.SelectBody(null,
                [.. selectList],
                [Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName), [Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias))])])]);

            var query = Sql.WithCte(Sql.Select(selectBody), null, [inputCte]);
            var modelName = ctx.GetModelName(transformation);

            var dbtMetadata = new DbtArtifactMetadata(
                Materialization: DbtModelMaterialization.View,
                PreHook: GetPreHookContents(transformation, ctx)
            );

            return
            [
              new IntermediateQueryForDbt(query, modelName, transformation, dbtMetadata),
            ];
        }

        private string GetPreHookContents(Transformation transformation, IEtlIrToDbtContext ctx)
        {
            // Only the first output variable reference is used; any further output references are
            // ignored.
            var outputVariableReference = transformation.VariableReferences.FirstOrDefault(v => v.IsOutput);
            // With no output variable there is nothing to update, so the pre-hook content is an
            // empty string.
            if (outputVariableReference == null)
            {
                return string.Empty;
            }

            // A null source model name is replaced by NotFoundPlaceholder when formatted on the
            // next line.
            var fullName = ctx.GetSourceModelName(transformation, null);
            // Format the ref name to match the generated file
            var formattedName = FormatModelRefName(fullName ?? NotFoundPlaceholder, ctx.GetIncomingModelKind(transformation), ctx);
            // The formatted name must match the ref placed in the hook, since that same string is
            // what gets recorded here.
            ctx.ProjectGenerationContext.MarkModelAsHookReferenced(formattedName);
            var refName = $"ref('{formattedName}')";

            var templateEngine = new DbtTemplateEngine();

            var hookContents = templateEngine.GenerateMacroCall("m_update_row_count_variable", new Dictionary<string, object?>
            {
                ["variable_name"] = outputVariableReference.ReferencedVariable.ConstantReference,
                ["target_relation"] = refName,
                ["variable_scope"] = outputVariableReference.ReferencedVariable.Scope
            });
            return hookContents;
        }
    }
}
