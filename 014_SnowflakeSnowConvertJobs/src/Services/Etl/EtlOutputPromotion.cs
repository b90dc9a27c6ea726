namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// The outcome of promoting the converted output: which packages still hold SSC-EWI-SSIS0005 Execute Package calls that could not be resolved to a target.
/// </summary>
/// <param name="UnlinkedExecutePackages">The packages whose Execute Package calls still start the child package without waiting.</param>
public sealed record EtlOutputPromotion(IReadOnlyList<EtlUnlinkedExecutePackage> UnlinkedExecutePackages)
{
    /// <summary>
    /// No package was left with unresolved Execute Package calls.
    /// </summary>
    public static EtlOutputPromotion Complete { get; } = new([]);
}
