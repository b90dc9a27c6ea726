using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment.Resolvers;

/// <summary>
/// Builds the <see cref="Reference.ReferenceKey"/> from
/// <see cref="Reference.CallerCodeUnitFullName"/>.
///
/// Returns null when <see cref="Reference.CallerCodeUnitFullName"/> is null,
/// empty, or the literal <c>"N/A"</c> placeholder.
/// </summary>
[Export(typeof(IReferenceKeyResolver))]
public sealed class FullNameReferenceKeyResolver : IReferenceKeyResolver
{
    public string Resolve(Reference reference)
    {
        // "N/A" is treated like a missing caller, so no key is built from the placeholder.
        var name = reference.CallerCodeUnitFullName;
        return string.IsNullOrEmpty(name) || name == "N/A" ? null : name;
    }
}
