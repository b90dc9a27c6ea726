/*
 * Attaches one named string value to a relationship, keyed by its integer relationship ID.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class RelationshipPropertyEntry
{
    public RelationshipPropertyEntry(int relationshipId, string name, string value)
    {
        RelationshipId = relationshipId;
        Name = name;
        Value = value;
    }
    
    public int RelationshipId { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
}
