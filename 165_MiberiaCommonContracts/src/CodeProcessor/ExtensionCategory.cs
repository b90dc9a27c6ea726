/*
 * Maps a file extension to a category name; both are fixed at construction.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class ExtensionCategory
{
    public ExtensionCategory(string extension, string category)
    {
        Extension = extension;
        Category = category;
    }
    
    public string Extension { get; }
    public string Category { get; }
}
