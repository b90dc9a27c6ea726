/*
 * Stores a counted occurrence of an inventory key. It copies the key's element, project, file and
 * attributes at construction, together with the count.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class InventoryEntry
{
    private string[] attributes;

    public InventoryEntry(InventoryKey key, int count)
    {
        Element = key.Element;
        ProjectId = key.ProjectId;
        FileId = key.FileId;
        Count = count;
        Attributes = key.Attributes;
    }

    public string Element { get; }
    public string ProjectId { get; }
    public string FileId { get; }
    public int Count { get; }

    public string[] Attributes
    {
        get
        {
            return attributes;
        }

        private set
        {
            // Null or empty attributes become string.Empty. So the single null slot that
            // InventoryKey stores for a null array turns into one empty string here.
            attributes = value
                .Select(x => string.IsNullOrEmpty(x) ? string.Empty : x)
                .ToArray();
        }
    }
}
