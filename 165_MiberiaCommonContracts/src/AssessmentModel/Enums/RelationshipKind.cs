/*
 * Kinds of link between two elements, passed to AddRelationship as relKind.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum RelationshipKind
    {
        Invokes,
        Reads,
        Writes,
        OfType,
        Contains,
        References,
        HasColumn,
        GetData
    }
}
