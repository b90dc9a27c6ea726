using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Shared helpers for ETL mapplet instance translation. Stores enough information to build
/// both <c>WithCte</c> and <c>FromClause</c> shapes when the call finally lands in a select list.
/// </summary>
public abstract class BaseMappletInstanceTranslator : BaseEtlElementTranslator
{
    /// <summary>
    /// Builds a base macro call object with the macro name, model name, and output metadata.
    /// </summary>
    /// <param name="mappletInstance">The mapplet instance.</param>
    /// <param name="ctx">The translation context.</param>
    /// <param name="inboundSources">Optional input-port → inbound source mapping.</param>
    /// <returns>A macro call object with empty arguments.</returns>
    protected MacroCallForDbt CreateBaseMacroCall(
        MappletInstanceTransformation mappletInstance,
        IEtlIrToDbtContext ctx,
        Dictionary<string, MacroInputBinding>? inboundSources = null)
    {
        // The macro name is qualified by folder, for example folder "f" and mapplet "m" give
        // "f.shared_models__m".
        string qualifiedMacroName = GetQualifiedMacroName(mappletInstance);
        string modelName = ctx.GetModelName(mappletInstance);
        // Every metadata field is left null, so the call carries no schema, materialization or
        // naming settings of its own.
        DbtArtifactMetadata metadata = new();

        // Arguments start out empty; inboundSources may be null when no input-port mapping is
        // supplied.
        return new MacroCallForDbt(qualifiedMacroName, modelName, mappletInstance, metadata, inboundSources: inboundSources);
    }

    /// <summary>
    /// Gets the qualified macro name for the mapplet instance, including the folder name.
    /// </summary>
    /// <param name="mappletInstance">The mapplet instance transformation.</param>
    /// <returns>The qualified macro name.</returns>
    protected string GetQualifiedMacroName(MappletInstanceTransformation mappletInstance)
    {
        return $"{mappletInstance.FolderName}.shared_models__{mappletInstance.MappletName}";
    }
}
