/*
 * Holds the database-object helper files that can stand in for known objects. A helper is recorded
 * in the inherited UsedHelpers list when a requested database and object name is one the helper
 * covers.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common;

[Export(typeof(IUsedHelpersInventory))]
[Export(typeof(DatabaseObjectFilesManager))]
public class DatabaseObjectFilesManager : HelperFilesManager<DatabaseObjectsHelper>
{
    public override string HelpersFolderName { get; } = "Database Object Helpers";

    public override IList<DatabaseObjectsHelper> Helpers { get; } = new List<DatabaseObjectsHelper>()
    {
        new DatabaseObjectsHelper("SYS_CALENDAR.sql", SourceLanguage.Teradata, "SYS_CALENDAR", "CALENDAR", "CALENDARTMP", "CALBASICS", "CALDATES")
    };

    [ImportingConstructor]
    public DatabaseObjectFilesManager([Import] IObjectTaggingProvider objectTaggingProvider = null) : base(objectTaggingProvider) { }

    /// <summary>
    /// Returns true and records the matching helper as used. Returns false without changing
    /// UsedHelpers when no helper covers the name.
    /// </summary>
    public bool AddObjectHelper(string databaseName, string objectName)
    {
        if (TryGetHelperFile(databaseName, objectName, out var helperFile))
        {
            UsedHelpers.Add(helperFile);
            return true;
        }

        return false;
    }

    private bool TryGetHelperFile(string databaseName, string objectName, out DatabaseObjectsHelper foundHelper)
    {
        // Helpers are tried in list order and the first one whose ContainsObject is true wins.
        foreach (var helper in Helpers)
        {
            if (helper.ContainsObject(databaseName, objectName))
            {
                foundHelper = helper;
                return true;
            }
        }

        foundHelper = null;
        return false;
    }
}
