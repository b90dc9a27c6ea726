using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

/// <summary>
/// A library is identified by its ID (GUID). The data associated to an external library is defined in this entry.
/// For example: in the case of a NuGet package, its Kind is a nuget package.
/// </summary>
public class ExternalLibraryEntry
{
    /// <summary>
    /// Values are stored as given, with no check that the library id is unique.
    /// </summary>
    public ExternalLibraryEntry(string libraryId, string version, string friendlyName, string binaryName,
        LibraryKind kind)
    {
        LibraryId = libraryId;
        Version = version;
        FriendlyName = friendlyName;
        BinaryName = binaryName;
        Kind = kind;
    }

    /// <summary>
    /// GUID representing the external library entry
    /// repeated on all tables that use the relationship
    /// This is supposed to be unique per external library
    /// </summary>
    public string LibraryId { get; }

    /// <summary>
    /// Version of the library
    /// </summary>
    public string Version { get; }

    /// <summary>
    /// Friendly name is the name of where the library comes from.
    /// For example: pandas, numpy.
    /// </summary>
    public string FriendlyName { get; }

    /// <summary>
    /// This is the name of the binary itself. For example. pandas,  or numpy
    /// </summary>
    public string BinaryName { get; }

    /// <summary>
    /// This is the kind of external library. Four examples include:
    /// Nuget, Npm, Python or Java
    /// </summary>
    public LibraryKind Kind { get; }
}
