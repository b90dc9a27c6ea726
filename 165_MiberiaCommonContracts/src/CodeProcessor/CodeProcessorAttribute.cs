/*
 * Marks an assembly with a code processor type string; the parameterless form sets that string to
 * empty.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[AttributeUsage(AttributeTargets.Assembly)]
public class CodeProcessorAttribute : Attribute
{
    public CodeProcessorAttribute() : this(string.Empty) { }

    public CodeProcessorAttribute(string codeProcesorType)
    {
        this.CodeProcessorType = codeProcesorType;
    }
    public string CodeProcessorType { get; set; }
}
