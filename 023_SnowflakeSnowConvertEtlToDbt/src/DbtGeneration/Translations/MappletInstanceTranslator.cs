using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for mapplet instance transformations to DBT macro calls.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class MappletInstanceTranslator : BaseMappletInstanceTranslator
{
    /// <summary>
    /// Type name this translator applies to - MappletInstanceTransformation.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(MappletInstanceTransformation).FullName;

    /// <summary>
    /// Translates a mapplet instance transformation to a DBT macro call.
    /// </summary>
    /// <param name="transformation">The transformation to translate.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>The translation result containing the macro call for DBT.</returns>
    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // The registry is expected to route only this type here, so any other transformation means
        // the routing is wrong and fails loudly.
        if (transformation is not MappletInstanceTransformation mappletInstance)
        {
            throw new InvalidOperationException();
        }

        // Passing null bindings marks a plain instance with no bound inputs, which is what
        // separates it from the parameterized translator.
        var result = CreateBaseMacroCall(mappletInstance, ctx, null);
        return [result];
    }
}
