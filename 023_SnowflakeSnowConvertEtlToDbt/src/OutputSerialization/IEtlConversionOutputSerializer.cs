using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>
/// Serializes an ETL conversion result to disk.
/// </summary>
public interface IEtlConversionOutputSerializer
{
    /// <summary>
    /// Creates the root output directory's required scaffolding.
    /// </summary>
    void WriteEtlConversionOutputDirectory(string conversionOutputPath);

    /// <summary>
    /// Writes one conversion result using the given settings. The bool reports whether output was
    /// produced.
    /// </summary>
    bool SerializeOutput(
        EtlConversionResult conversionOutput,
        EtlConversionOutputSettings outputSettings
    );

    /// <summary>
    /// Finalizes the ingestion output.
    /// </summary>
    void FinalizeIngestionOutput(string outputPath);

    /// <summary>
    /// Finalizes the workload's DBT project.
    /// </summary>
    void FinalizeWorkloadDbtProject(string outputPath);

    /// <summary>
    /// Finalizes the relational object output.
    /// </summary>
    void FinalizeRelationalObjectOutput(string outputPath);
}
