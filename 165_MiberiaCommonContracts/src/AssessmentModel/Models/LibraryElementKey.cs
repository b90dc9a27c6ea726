using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

/// <summary>
///     Representation of a library element used by data processing.
/// </summary>
public class LibraryElementKey
{
    public LibraryElementKey(
        string libraryId,
        string declaringTypeId,
        string elementSignature,
        string signatureAttribute,
        EntityKind entityKind,
        string referenceTypeId,
        SupportByThen supportByThen,
        string domain)
    {
        LibraryId = libraryId;
        DeclaringTypeId = declaringTypeId;
        ElementSignature = elementSignature;
        SignatureAttribute = signatureAttribute;
        EntityKind = entityKind;
        ReferenceTypeId = referenceTypeId;
        SupportByThen = supportByThen;
        Domain = domain;
    }

    /// <summary>
    ///     Id for joining to tables Library.Id.
    /// </summary>
    public string LibraryId { get; }

    /// <summary>
    ///     Id for joining to tables Types.Id.
    /// </summary>
    public string DeclaringTypeId { get; }

    /// <summary>
    ///     Id for joining to tables Methods.Id or Properties.Id.
    /// </summary>
    public string ElementSignature { get; }

    /// <summary>
    ///     Id for joining to table Method.Id.
    /// </summary>
    public string SignatureAttribute { get; }

    /// <summary>
    ///     Kind of library element used.
    ///     <see cref="EntityKind" />.
    /// </summary>
    public EntityKind EntityKind { get; }

    /// <summary>
    ///     Id for joining to table ReferenceTypes.Id.
    /// </summary>
    public string ReferenceTypeId { get; }

    /// <summary>
    ///     Support status of the element.
    ///     <see cref="SupportByThen" />.
    /// </summary>
    public SupportByThen SupportByThen { get; }

    /// <summary>
    /// This is the domain where the element belongs to . An example would be: pyspark
    /// </summary>
    public string Domain { get; }

    #region Equality

    /// <summary>
    /// XOR of the members. LibraryId is left out, which keeps the hash consistent with Equals
    /// because equal keys still hash the same.
    /// </summary>
    public override int GetHashCode()
    {
        var hashcode = DeclaringTypeId.GetHashCode()
                       ^ ElementSignature.GetHashCode()
                       ^ EntityKind.GetHashCode()
                       ^ SupportByThen.GetHashCode();

        // Nullable members join the hash only when set, so a null member adds nothing.
        if (SignatureAttribute != null)
        {
            hashcode ^= SignatureAttribute.GetHashCode();
        }

        if (ReferenceTypeId != null)
        {
            hashcode ^= ReferenceTypeId.GetHashCode();
        }

        if (Domain != null)
        {
            hashcode ^= Domain.GetHashCode();
        }

        return hashcode;
    }

    public override bool Equals(object obj)
    {
        var element = obj as LibraryElementKey;
        // All members compare with ==, which for strings compares values, so two null members
        // count as equal.
        return element != null &&
               LibraryId == element.LibraryId &&
               DeclaringTypeId == element.DeclaringTypeId &&
               ElementSignature == element.ElementSignature &&
               SignatureAttribute == element.SignatureAttribute &&
               EntityKind == element.EntityKind &&
               ReferenceTypeId == element.ReferenceTypeId &&
               SupportByThen == element.SupportByThen &&
               Domain == element.Domain;
    }

    #endregion
}
