namespace Miberia.Snow.Assessment.Idempotent;

/// <summary>
/// Path helpers shared by the tracker and provider. Centralized so
/// the two consumers can't drift on what counts as "the same path".
/// </summary>
public static class IdempotentPathHelper
{
    /// <summary>
    /// Normalise an absolute converted path for dictionary keys.
    /// Resolves the path with <see cref="Path.GetFullPath(System.String)"/>
    /// and returns the input unchanged when it cannot be resolved.
    /// </summary>
    public static string NormalizeAbsolutePath(string absolutePath)
    {
        try
        {
            return Path.GetFullPath(absolutePath);
        }
        catch (Exception)
        {
            return absolutePath;
        }
    }
}
