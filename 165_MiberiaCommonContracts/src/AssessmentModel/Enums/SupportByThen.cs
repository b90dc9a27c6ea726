/*
 * Degree of support for a library element, passed to AddLibraryElement.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums;
public enum SupportByThen
{
    Map,
    PartialMap,
    NoMap,
    NA
}
