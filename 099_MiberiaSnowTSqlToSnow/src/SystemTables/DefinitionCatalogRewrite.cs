namespace Miberia.Snow.TSqlToSnow.SystemTables;

using Miberia.AnsiSql.AST;

/// <summary>
/// The shape a read of an object's definition takes once it is typed as an <c>INFORMATION_SCHEMA</c> view rather than as the SQL Server module
/// catalog, and the constraint names the object by its name rather than by <c>OBJECT_ID</c>.
/// </summary>
public sealed class DefinitionCatalogRewrite
{
    /// <summary>
    /// These are the only target views. The kind of the resolved object picks one of them in
    /// TryCreate.
    /// </summary>
    private const string ViewsView = "INFORMATION_SCHEMA.VIEWS";
    private const string ProceduresView = "INFORMATION_SCHEMA.PROCEDURES";
    private const string FunctionsView = "INFORMATION_SCHEMA.FUNCTIONS";

    private DefinitionCatalogRewrite(string targetObject, string nameColumn, string schemaColumn, string definitionColumn, string routineObjectType, string objectName, string schemaName, string lookupName)
    {
        this.TargetObject = targetObject;
        this.NameColumn = nameColumn;
        this.SchemaColumn = schemaColumn;
        this.DefinitionColumn = definitionColumn;
        this.RoutineObjectType = routineObjectType;
        this.ObjectName = objectName;
        this.SchemaName = schemaName;
        this.LookupName = lookupName;
    }

    /// <summary>The built-in view the read is typed as: <c>INFORMATION_SCHEMA.VIEWS</c>, <c>INFORMATION_SCHEMA.PROCEDURES</c>, or <c>INFORMATION_SCHEMA.FUNCTIONS</c>.</summary>
    public string TargetObject { get; }

    /// <summary>The column holding the name the constraint compares against.</summary>
    public string NameColumn { get; }

    /// <summary>The column holding the schema the constraint also names when the written name is two-part.</summary>
    public string SchemaColumn { get; }

    /// <summary>The column holding the object's text; empty when the built-in view has no such column.</summary>
    public string DefinitionColumn { get; }

    /// <summary>The routine type the read is restricted to, or empty for a view.</summary>
    public string RoutineObjectType { get; }

    /// <summary>The object element of the written name.</summary>
    public string ObjectName { get; }

    /// <summary>The written name's schema element, empty when the written name is one part.</summary>
    public string SchemaName { get; }

    /// <summary>The name the object is looked up by: the schema and object elements of the written name.</summary>
    public string LookupName { get; }

    /// <summary>
    /// Gets whether the built-in view has a column this read can take its module text from.
    /// </summary>
    public bool ReadsDefinitionColumn => this.DefinitionColumn.Length > 0;

    /// <summary>
    /// Gets the rewrite for an object written as <paramref name="writtenName"/> and read as a <paramref name="objectKind"/>;
    /// or <c>false</c> when <paramref name="writtenName"/> cannot be split, names no object, or carries a server element.
    /// </summary>
    public static bool TryCreate(DefinitionCatalogObjectKind objectKind, string writtenName, out DefinitionCatalogRewrite rewrite)
    {
        rewrite = null;

        // A name with a server element is rejected. The element before the object name is used as
        // the schema.
        if (!TSqlSystemTablesUtilities.GenerateNewColumnDefinition(writtenName, out var serverName, out var databaseName, out var objectName)
            || string.IsNullOrEmpty(objectName)
            || !string.IsNullOrEmpty(serverName))
        {
            return false;
        }

        // For example, "dbo" and "MyView" give "dbo.MyView". A one-part name is looked up bare.
        var namedSchema = !string.IsNullOrEmpty(databaseName) ? $"{databaseName}.{objectName}" : objectName;

        switch (objectKind)
        {
            case DefinitionCatalogObjectKind.View:
                // Only the views catalog gets a definition column, so ReadsDefinitionColumn is
                // true only for a view and an empty routine type leaves it unrestricted.
                rewrite = new DefinitionCatalogRewrite(ViewsView, "TABLE_NAME", "TABLE_SCHEMA", "VIEW_DEFINITION", string.Empty, objectName, databaseName, namedSchema);
                return true;
            case DefinitionCatalogObjectKind.Procedure:
                // The routine views get no definition column. PROCEDURE or FUNCTION is the routine
                // type the read is restricted to.
                rewrite = new DefinitionCatalogRewrite(ProceduresView, "PROCEDURE_NAME", "PROCEDURE_SCHEMA", string.Empty, "PROCEDURE", objectName, databaseName, namedSchema);
                return true;
            case DefinitionCatalogObjectKind.Function:
                rewrite = new DefinitionCatalogRewrite(FunctionsView, "FUNCTION_NAME", "FUNCTION_SCHEMA", string.Empty, "FUNCTION", objectName, databaseName, namedSchema);
                return true;
            default:
                return false;
        }
    }
}
