/*
 * Records which element ref IDs had their SQL replaced, grouped by file name, and answers
 * membership queries against that record.
 */
namespace Miberia.Snow.SSISInventory;

public class SqlReplacementInfo
{
    private readonly Dictionary<string, HashSet<string>> fileVsRefIdsOfElements = new();

    public bool ElementHasModifiedSql(string fileName, string refId)
    {
        return fileVsRefIdsOfElements.TryGetValue(fileName, out var refIdsForTheFile) && refIdsForTheFile.Contains(refId);
    }

    public void RegisterProcessedRefId(string fileName, string refId)
    {
        if (!fileVsRefIdsOfElements.ContainsKey(fileName))
        {
            fileVsRefIdsOfElements.Add(fileName, new HashSet<string>());
        }

        fileVsRefIdsOfElements[fileName].Add(refId);
    }

    public int GetNumberOfFilesWithSqlReplaced()
    {
        // Counts files with at least one registered ref ID, because a file's set is only created
        // when an ID is added.
        return fileVsRefIdsOfElements.Count;
    }
}
