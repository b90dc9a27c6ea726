namespace Miberia.Snow.Assessment.Providers;

using Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// Builds source and target code units.
/// </summary>
public interface ICodeUnitBuilderProvider
{
    CodeUnitBuilderProviderKind ProviderKind { get; }

    /// <summary>
    /// Builds the code unit describing the source object.
    /// </summary>
    CodeUnit BuildForSource(CodeUnitBuildContext context);

    /// <summary>
    /// Builds the target unit from the converted file; includeSource adds the source part as well.
    /// </summary>
    CodeUnit BuildForTarget(CodeUnitBuildContext context, string convertedFilePath, bool includeSource = false);
}
