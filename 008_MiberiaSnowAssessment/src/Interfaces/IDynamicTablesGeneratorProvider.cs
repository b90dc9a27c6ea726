namespace Miberia.Snow.Assessment.Interfaces;

/// <summary>
/// Provides the dynamic tables generator.
/// </summary>
public interface IDynamicTablesGeneratorProvider
{
    /// <summary>
    /// Single access point for the generator.
    /// </summary>
    IDynamicTablesGenerator DynamicTablesGenerator { get; }
}
