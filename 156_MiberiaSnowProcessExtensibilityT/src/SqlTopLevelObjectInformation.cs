using System.Text.RegularExpressions;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Information for a top-level object.
/// </summary>
public class SqlTopLevelObjectInformation
{
    /// <summary>
    /// Reads a marker such as "&lt;sc-view&gt;db.sch.v&lt;/sc-view&gt;" to get the type "view",
    /// database "db", schema "sch" and name "v". The groups are greedy, so with fewer than three
    /// name parts, database and then schema stay empty.
    /// </summary>
    private const string TLOCommentPattern = @"<sc-(?<object_type>.*)>(?<full_name>(?:(?:(?<database>.*)\.)?(?<schema>.*)\.)?(?<name>.*))\<.sc-.*\>";
    /// <summary>
    /// Characters that cannot appear in Windows file names; each becomes "_".
    /// </summary>
    private const string InvalidNameCharsPattern = @"<|>|:|""|\/|\\|\||\?|\*";
    /// <summary>
    /// Windows device names cannot be file or folder names, so a matching whole name gets a leading
    /// "_". For example, "CON" becomes "_CON".
    /// </summary>
    private const string ReservedFolderNamesPattern = @"^(CON|PRN|AUX|NUL|COM[1-9]|LPT[1-9])$";

    private bool sourceDatabaseHasSchemas;

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlTopLevelObjectInformation"/> class.
    /// </summary>
    /// <param name="statement">The SQL statement.</param>
    /// <param name="fileName">The file name.</param>
    /// <param name="sourceDatabaseHasSchemas">Whether this database has schemas.</param>
    public SqlTopLevelObjectInformation(string statement, string fileName, bool sourceDatabaseHasSchemas = true)
        : this(statement, fileName, null, sourceDatabaseHasSchemas)
    {
    }

    /// <summary>
    /// Gets or sets the database name.
    /// </summary>
    public string DatabaseName {get; set;} = "database";

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlTopLevelObjectInformation"/> class.
    /// </summary>
    /// <param name="statement">The SQL statement.</param>
    /// <param name="fileName">The file name.</param>
    /// <param name="relativePath">The relative path.</param>
    /// <param name="sourceDatabaseHasSchemas">Whether this database has schemas.</param>
    protected SqlTopLevelObjectInformation(string statement, string fileName, string? relativePath, bool sourceDatabaseHasSchemas = true)
    {
        var emptyObjectNameRegex = new Regex(@"^[-]+$");
        var match = System.Text.RegularExpressions.Regex.Match(
                    statement,
                    TLOCommentPattern,
                    RegexOptions.IgnoreCase);

        string databaseName = match.Groups["database"].Value.Trim();
        string schema = match.Groups["schema"].Value.Trim();
        string objectName = match.Groups["name"].Value.Trim();
        string fullObjectName = match.Groups["full_name"].Value.Trim();
        string objectType = match.Groups["object_type"].Value.Trim();

        // Line breaks and tabs are removed only for this emptiness test; the stored Statement
        // keeps them.
        string formattedStatement = System.Text.RegularExpressions.Regex.Replace(statement, @"\t|\n|\r", string.Empty);

        // If comment was not found, then default to these values
        if (!emptyObjectNameRegex.IsMatch(formattedStatement) && !string.IsNullOrEmpty(formattedStatement))
        {
            objectName = (objectName != string.Empty) ? objectName : fileName.Split(".")[0];
            objectType = (objectType != string.Empty) ? objectType : "unknown_type";
        }

        this.DatabaseName = string.IsNullOrEmpty(databaseName) ? this.DatabaseName : databaseName;
        this.FullObjectName = fullObjectName;
        this.ObjectType = objectType;
        this.ObjectName = objectName;

        if (!sourceDatabaseHasSchemas)
        {
            // Without source schemas, a schema or database object becomes a schema named after
            // itself and every other object falls under the "NA" folder. A schema-qualified
            // name keeps its schema folder.
            if (!string.IsNullOrEmpty(schema))
            {
                this.Schema = schema;
            }
            else
            {
                // A schema or database object with no name gets an empty Schema here, which
                // TdSplitTask treats as having no database.
                this.Schema = this.ObjectType is "schema" or "database" ? this.ObjectName : "NA";
            }
        }
        else
        {
            // With source schemas, Schema is never empty.
            this.Schema = string.IsNullOrEmpty(schema) ? "unknown_schema" : schema;
        }

        this.Statement = statement.Trim();
        this.SourceFile = fileName;
        this.DestinationFile = fileName;
        this.RelativePath = relativePath;
        // The extension is stored without its dot, for example "sql".
        this.Extension = Path.GetExtension(fileName).Replace(".", string.Empty);
    }

    /// <summary>
    /// Gets or sets the full object name.
    /// </summary>
    public string FullObjectName {get; set;}

    /// <summary>
    /// Gets or sets the object name.
    /// </summary>
    public string ObjectName {get; set;}

    /// <summary>
    /// Gets or sets the schema.
    /// </summary>
    public string Schema {get; set;}

    /// <summary>
    /// Gets or sets the object type.
    /// </summary>
    public string ObjectType {get; set;}

    /// <summary>
    /// Gets or sets the source file.
    /// </summary>
    public string SourceFile {get; set;}

    /// <summary>
    /// Gets or sets the source file path.
    /// </summary>
    public string? SourceFilePath {get; set;}

    /// <summary>
    /// Gets or sets the destination file.
    /// </summary>
    public string? DestinationFile {get; set;}

    /// <summary>
    /// Gets or sets the relative path.
    /// </summary>
    public string? RelativePath {get; set;}

    /// <summary>
    /// Gets or sets the file extension.
    /// </summary>
    public string Extension {get; set;}

    /// <summary>
    /// Gets or sets the SQL statement.
    /// </summary>
    public string? Statement {get; set;}

    /// <summary>
    /// Updates the destination path.
    /// </summary>
    /// <param name="outputDirectory">The output directory.</param>
    /// <param name="extension">The file extension.</param>
    public void UpdateDestinationPath(string outputDirectory, string extension)
    {
        // Each of the three name parts is cleaned the same way, first for invalid characters and
        // then for reserved names. For example, "a/b" becomes "a_b".
        string normalizedObjectName = System.Text.RegularExpressions.Regex.Replace(this.ObjectName, InvalidNameCharsPattern, "_");
        normalizedObjectName = System.Text.RegularExpressions.Regex.Replace(normalizedObjectName, ReservedFolderNamesPattern, "_$1", RegexOptions.IgnoreCase);

        string normalizedDatabaseName = System.Text.RegularExpressions.Regex.Replace(this.DatabaseName, InvalidNameCharsPattern, "_");
        normalizedDatabaseName = System.Text.RegularExpressions.Regex.Replace(normalizedDatabaseName, ReservedFolderNamesPattern, "_$1", RegexOptions.IgnoreCase);

        string normalizedSchema = System.Text.RegularExpressions.Regex.Replace(this.Schema, InvalidNameCharsPattern, "_");
        normalizedSchema = System.Text.RegularExpressions.Regex.Replace(normalizedSchema, ReservedFolderNamesPattern, "_$1", RegexOptions.IgnoreCase);

        string relativePath;
        // Schema and database objects sit directly under the database folder, as
        // database/name/name.sql. Every other object goes to database/schema/type/name.sql.
        if (this.ObjectType == "schema")
        {
            relativePath = Path.Combine(normalizedDatabaseName, normalizedObjectName);
        }
        else if (this.ObjectType == "database")
        {
            relativePath = Path.Combine(normalizedDatabaseName, normalizedObjectName);
        }
        else
        {
            relativePath = Path.Combine(normalizedDatabaseName, normalizedSchema, this.ObjectType);
        }

        // The written file always ends in ".sql", whatever extension is passed in; that value is
        // kept only in Extension.
        relativePath = Path.Combine(relativePath, normalizedObjectName + ".sql");

        string finalPath = Path.Combine(outputDirectory, relativePath);

        this.Extension = extension;
        this.DestinationFile = finalPath;
        this.RelativePath = relativePath;
    }

    /// <summary>
    /// Clears the statement.
    /// </summary>
    public void ClearStatement()
    {
        this.Statement = null;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        return $"Full Object Name: {this.FullObjectName}\n" +
             $"Object Name: {this.ObjectName}\n" +
             $"Schema: {this.Schema}\n" +
             $"Object Type: {this.ObjectType}\n" +
             $"Source File: {this.SourceFile}\n";
    }
}
