/*
 * Attaches one named string value to an element, keyed by the element's ID; all three can still be
 * set after construction.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class ElementPropertyEntry
{
    public ElementPropertyEntry(string elementId, string name, string value)
    {
        ElementId = elementId;
        Name = name;
        Value = value;
    }
    
    public string ElementId { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
}
