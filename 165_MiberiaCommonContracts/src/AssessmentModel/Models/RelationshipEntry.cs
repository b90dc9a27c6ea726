/*
 * Records a relationship of a given kind between two element IDs under an integer relationship ID.
 * The order of ElementId1 and ElementId2 is kept as given, and all values stay settable.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class RelationshipEntry
{
    public RelationshipEntry(int relationshipId, string elementId1, string elementId2,
        RelationshipKind kind)
    {
        RelationshipId = relationshipId;
        ElementId1 = elementId1;
        ElementId2 = elementId2;
        RelationshipKind = kind;
    }
    
    public int RelationshipId { get; set; }
    public string ElementId1 { get; set; }
    public string ElementId2 { get; set; }
    public RelationshipKind RelationshipKind { get; set; }
}
