using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for parameterized mapplet instance transformations to DBT macro calls.
/// Each input binding is resolved to a reference to its source model and
/// passed to the macro call.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class ParameterizedMappletInstanceTranslator : BaseMappletInstanceTranslator
{
    /// <summary>
    /// Type name this translator applies to - ParameterizedMappletInstanceTransformation.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(ParameterizedMappletInstanceTransformation).FullName;

    /// <summary>
    /// Translates a parameterized mapplet instance transformation to a DBT macro call.
    /// </summary>
    /// <param name="transformation">The transformation to translate.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>The translation result containing the macro call for DBT.</returns>
    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // Only the parameterized instance type is expected here; anything else means the
        // translator was chosen wrongly.
        if (transformation is not ParameterizedMappletInstanceTransformation mappletInstance)
        {
            throw new InvalidOperationException();
        }

        // Keyed by input name, so a repeated name keeps only the last resolved binding.
        var resolvedBindings = new Dictionary<string, MacroInputBinding>();
        foreach (var (inputName, binding) in mappletInstance.InputBindings)
        {
            var resolvedBinding = ResolveInputBinding(binding, mappletInstance, ctx);
            resolvedBindings[inputName] = resolvedBinding;
        }

        var result = CreateBaseMacroCall(mappletInstance, ctx, resolvedBindings);
        return [result];
    }

    /// <summary>
    /// Returns a new binding with a dbt ref added, leaving the original binding untouched; column
    /// mappings and carry columns are passed through as they are.
    /// </summary>
    private MacroInputBinding ResolveInputBinding(MacroInputBinding binding, Transformation mappletInstance, IEtlIrToDbtContext ctx)
    {
        // Stays empty when the binding names no source, so the macro gets no model reference for
        // that input.
        var sourceModelRefText = string.Empty;
        if (!string.IsNullOrEmpty(binding.SourceTransformationName))
        {
            var sourceTransformation = ctx.GetNodeByName(binding.SourceTransformationName);
            if (sourceTransformation != null)
            {
                // The node's formatted model name is preferred over the raw name, so the ref
                // matches the model generated for that node.
                var joinedName = ctx.GetFormattedSourceModelName(sourceTransformation.Element, mappletInstance);
                sourceModelRefText = $"ref('{joinedName}')";
            }
            else
            {
                // Fallback: reference by transformation name directly
                sourceModelRefText = $"ref('{binding.SourceTransformationName}')";
            }
        }

        return new MacroInputBinding
        {
            SourceTransformationName = binding.SourceTransformationName,
            SourceModelReference = sourceModelRefText,
            ColumnMappings = binding.ColumnMappings,
            CarryColumns = binding.CarryColumns,
        };
    }
}
