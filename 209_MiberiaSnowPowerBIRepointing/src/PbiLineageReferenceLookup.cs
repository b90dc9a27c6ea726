/*
 * Exposes, through MEF, the assessment's lineage references grouped by the file they were found
 * in. The map is built from the reference calculator on the first call to GetReferencesForFile and
 * reused for the rest of the instance's lifetime. File names are compared without regard to case,
 * and an unknown file returns an empty list.
 */
using Miberia.Snow.Assessment;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PowerBIRepointing;

[Export(typeof(PbiLineageReferenceLookup))]
public class PbiLineageReferenceLookup
{
    private readonly IObjectReferenceCalculator objectReferenceCalculator;
    /// <summary>
    /// Null until the first lookup; after that it is never rebuilt, so later changes in the
    /// calculator are not reflected.
    /// </summary>
    private Dictionary<string, List<Reference>> referencesByFile;

    [ImportingConstructor]
    public PbiLineageReferenceLookup(IObjectReferenceCalculator objectReferenceCalculator)
    {
        this.objectReferenceCalculator = objectReferenceCalculator;
    }

    public IReadOnlyList<Reference> GetReferencesForFile(string relativeFileName)
    {
        if (!(referencesByFile ?? (referencesByFile = BuildReferencesByFile())).TryGetValue(relativeFileName, out var value))
        {
            return Array.Empty<Reference>();
        }
        return value;
    }

    private Dictionary<string, List<Reference>> BuildReferencesByFile()
    {
        Dictionary<string, List<Reference>> dictionary = new Dictionary<string, List<Reference>>(StringComparer.OrdinalIgnoreCase);
        foreach (var reference in objectReferenceCalculator.GetAllReferences(true))
        {
            // Each file's list keeps its references in the order the calculator returned them.
            if (!dictionary.TryGetValue(reference.FileName, out var value))
            {
                value = new List<Reference>();
                dictionary[reference.FileName] = value;
            }
            value.Add(reference);
        }
        return dictionary;
    }
}
