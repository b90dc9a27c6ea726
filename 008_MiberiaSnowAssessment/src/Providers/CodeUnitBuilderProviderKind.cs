namespace Miberia.Snow.Assessment.Providers;

/// <summary>
/// Kinds of code unit builder providers.
/// </summary>
public enum CodeUnitBuilderProviderKind
{
    /// <summary>
    /// One provider exists per kind; the resolver selects among them by this value.
    /// </summary>
    DatabaseObject,
    Script,
    ParameterizedReference,
    Ssis,
    InfPc,
    DataStage,
}
