using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Records per-mapping InfPc conversion outputs and per-part mapplet macros.
/// Replaces the <c>ConversionOutput</c>-list-and-accessor pairs previously produced
/// by the InfPc pipeline converters. The recorded model and file name on each entry is
/// byte-identical to what the legacy visitor outputs formed; the only added behaviour is
/// the per-mapping <see cref="ExecutableConversionSnapshot"/> populated on mapping success.
/// </summary>
public interface IInfPcConversionOutputRecorder
{
    /// <summary>
    /// Records every mapping in the folder; mappings in the direct-copy set are recorded
    /// differently from those with dbt contents.
    /// </summary>
    void Record(
        Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
        IReadOnlyDictionary<string, EtlDbtProjectContents> dbtArtifactsByMapping,
        IReadOnlySet<string> directCopyMappings);

    /// <summary>
    /// Records the macro for one mapplet part under the given prefix and package.
    /// </summary>
    void RecordMapplet(
        string partName,
        Snowflake.SnowConvert.EtlToDbt.Dbt.DbtMacro macro,
        string prefix,
        string packageName);
}
