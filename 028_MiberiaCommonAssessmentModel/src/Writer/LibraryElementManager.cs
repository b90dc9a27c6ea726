/*
 * Sums counts of library elements per key and writes one CSV row per key to a single path, then
 * writes the same rows to each usable additional path. The rows come from a deferred query over
 * the dictionary, which is enumerated again for each write.
 */
using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.AssessmentModel.Models;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Common.AssessmentModel.Writer;

internal class LibraryElementManager : ManagerWithAdditionalPaths
{
    private string Path { get; set; }
    private ConcurrentDictionary<LibraryElementKey, int> LibraryElementEntries { get; }

    public LibraryElementManager(string path)
    {
        Path = path;
        LibraryElementEntries = new ConcurrentDictionary<LibraryElementKey, int>();
    }

    public void AddLibraryElement(LibraryElementKey key, int count = 1)
    {
        // Counts for equal keys add up; a new key starts at the given count.
        LibraryElementEntries.AddOrUpdate(key, count, (LibraryElementKey k, int currentValue) =>
        {
            return currentValue + count;
        });
    }

    [ExcludeFromCodeCoverage]
    public void PersistData()
    {
        IEnumerable<LibraryElementEntry> entries = SelectData();

        CsvObjectWriter<LibraryElementEntry>.WriteAll(Path, new LibraryElementCsvConverter(), entries);
        // The entries go to ReplicateData as an object; the override turns them back into entries
        // with an as cast and writes them straight to each additional path, with no subfolder.
        ReplicateData(entries);
    }

    [ExcludeFromCodeCoverage]
    public void PersistData(string outputPath, IEnumerable<LibraryElementEntry> entries)
    {
        CsvObjectWriter<LibraryElementEntry>.WriteAll(outputPath, new LibraryElementCsvConverter(), entries);
    }

    public bool HasEntries()
    {
        return LibraryElementEntries.Any();
    }

    [ExcludeFromCodeCoverage]
    public override void ReplicateData(object? data = null)
    {
        if (HasAdditionalPaths())
        {
            foreach (string path in GetAdditioanlPaths())
            {
                if (path != null && !string.IsNullOrEmpty(path.Replace(" ", string.Empty)))
                {
                    PersistData(path, data as IEnumerable<LibraryElementEntry>);
                }
            }
        }
    }

    private IEnumerable<LibraryElementEntry> SelectData()
    {
        // Deferred, so every enumeration builds new entry objects from the dictionary's state at
        // that moment; the summed count is the sixth constructor argument.
        return LibraryElementEntries.Select(x =>
        {
            LibraryElementKey key = x.Key;
            return new LibraryElementEntry(key.LibraryId, key.DeclaringTypeId, key.ElementSignature,
                key.EntityKind, key.SupportByThen, x.Value, key.SignatureAttribute, key.ReferenceTypeId, key.Domain);
        });
    }
}
