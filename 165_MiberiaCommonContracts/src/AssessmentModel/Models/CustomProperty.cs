/*
 * Holds a single name and value string pair, both of which can still be set after construction.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class CustomProperty
{
    public CustomProperty(string name, string value)
    {
        this.Name = name;
        this.Value = value;
    }

    public string Name { get; set; }
    public string Value { get; set; }
}
