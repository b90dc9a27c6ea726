namespace Miberia.Snow.Assessment;

using System;
using System.Collections.Immutable;

/// <summary>
/// Describes a file language
/// </summary>
public abstract class FileLanguage : IFileLanguage
{
    /// <summary>
    /// Represents the different file extensions supported by snow convert SQL assessment
    /// </summary>
    public abstract FileExtensions Kind { get; }

    /// <summary>
    /// Specifies a set of file extensions
    /// </summary>
    /// <example>
    /// for the MLoad file, a set is .mload and .mloa
    /// </example>
    public abstract ImmutableHashSet<string> Extensions { get; }

    /// <summary>
    /// Specified a search pattern for given file extension
    /// </summary>
    public abstract string SearchPattern { get; }

    /// <summary>
    /// Represents if the Object is equal to the instance of this class
    /// </summary>
    public override bool Equals(object? obj) => obj is FileLanguage fileLanguage && fileLanguage.Kind == this.Kind;

    /// <summary>
    /// Represents the HashCode of the instance of this class based on the toString() method
    /// </summary>
    public override int GetHashCode() => ToString().GetHashCode();

    /// <summary>
    /// Get the kind of SqlFile in string
    /// </summary>
    public override string ToString() => this.Kind.ToString();
}
