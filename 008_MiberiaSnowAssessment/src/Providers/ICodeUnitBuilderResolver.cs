namespace Miberia.Snow.Assessment.Providers;

/// <summary>
/// Resolves the code unit builder provider for a kind.
/// </summary>
public interface ICodeUnitBuilderResolver
{
    /// <summary>
    /// Returns the provider registered for the given kind.
    /// </summary>
    ICodeUnitBuilderProvider Resolve(CodeUnitBuilderProviderKind providerKind);
}
