/*
 * Maps one file extension kind to its set of extensions and a search pattern.
 */
using System.Collections.Immutable;

namespace Miberia.Snow.Assessment;

public interface IFileLanguage
{
    FileExtensions Kind { get; }
    ImmutableHashSet<string> Extensions { get; }
    string SearchPattern { get; }
}
