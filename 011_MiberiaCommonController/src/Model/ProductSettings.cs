namespace Miberia.Common.Controller.Model;

/// <summary>
/// Represents the executing settings of the code processing.
/// </summary>
[Serializable]
public class ProductSettings
{
    public string Name { get; set; }
    public IEnumerable<string> SupportedExtensions { get; set; }
}
