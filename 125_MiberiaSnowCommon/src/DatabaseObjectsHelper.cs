/*
 * Keeps one file's emulated database objects: the constructor records the file name, source
 * system, optional database name and a case-insensitive set of object names, and ContainsObject
 * matches a database and object pair against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common;

public class DatabaseObjectsHelper : FileHelper
{

    public ISet<string> DependsOn { get; init; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public DatabaseObjectsHelper(
        string fileName,
        SourceLanguage databaseMgmtSystem,
        string? databaseName = null,
        params string[] helperMethods)
    {
        this.FileName = fileName;
        this.DatabaseMgmtSystem = databaseMgmtSystem;
        this.DatabaseName = databaseName;
        this.EmulatedObjects = new HashSet<string>(helperMethods, StringComparer.OrdinalIgnoreCase);
    }

    public string? SQLObjectId { get; init; }

    public string? SQLObjectType { get; init; }

    public string? DatabaseName { get; set; }

    public ISet<string> EmulatedObjects { get; set; }

    public bool ContainsObject(string databaseName, string objectName)
    {
        if (this.EmulatedObjects == null || this.DatabaseName == null)
        {
            return false;
        }
        // Both comparisons ignore case, so a helper for database Sales holding GetDate matches
        // sales and getdate; a helper with no database name matches nothing.
        return this.DatabaseName.Equals(databaseName, StringComparison.OrdinalIgnoreCase)
            && this.EmulatedObjects.Contains(objectName);
    }
}
