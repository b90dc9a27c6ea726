namespace Miberia.Snow.Assessment.Resolvers;

/// <summary>
/// Resolves the key of a reference.
/// </summary>
public interface IReferenceKeyResolver
{
    /// <summary>
    /// Produces the key used to identify a reference.
    /// </summary>
    string Resolve(Reference reference);
}
