using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.AssessmentModel.Models;

/// <summary>
/// This is a model entry containing the data for reporting the library elements associated to user code.
/// </summary>
public class LibraryElementEntry
{
    /// <summary>
    /// Reports one library element used by user code. Count is the only settable member, so
    /// occurrences can be accumulated after construction.
    /// </summary>
    public LibraryElementEntry(
        string libraryId,
        string declaringTypeId,
        string elementSignature,
        EntityKind entityKind,
        SupportByThen supportByThen,
        int count,
        string signatureAttribute = null,
        string referenceTypeId = null,
        string domain = null)
    {
        LibraryId = libraryId;
        DeclaringTypeId = declaringTypeId;
        ElementSignature = elementSignature;
        SignatureAttribute = signatureAttribute;
        // Optional arguments signatureAttribute, referenceTypeId and domain stay null when
        // omitted.
        EntityKind = entityKind;
        ReferenceTypeId = referenceTypeId;
        SupportByThen = supportByThen;
        Domain = domain;
        // Count is stored as given, with no check for zero or negative values.
        Count = count;
    }

    /// <summary>
    /// Id for joining to tables Library.Id
    /// </summary>
    public string LibraryId { get; }

    /// <summary>
    /// Id for joining to tables Types.Id
    /// </summary>
    public string DeclaringTypeId { get; }

    /// <summary>
    /// Id for joining to tables Methods.Id or Properties.Id
    /// </summary>
    public string ElementSignature { get; }

    /// <summary>
    /// Id for joining to table Method.Id
    /// </summary>
    public string SignatureAttribute { get; }

    /// <summary>
    /// Kind of library element used
    /// </summary>
    public EntityKind EntityKind { get; }

    /// <summary>
    /// Id for joining to table ReferenceTypes.Id
    /// </summary>
    public string ReferenceTypeId { get; }

    /// <summary>
    /// Support status of the element. Example: supported, not supported, preview
    /// </summary>
    public SupportByThen SupportByThen { get; }

    /// <summary>
    /// This is the domain where the element belongs to . An example would be: pyspark
    /// </summary>
    public string Domain { get; }

    /// <summary>
    /// This is the amount of occurrences of the same library element in the code.
    /// </summary>
    public int Count { get; set; }
}
