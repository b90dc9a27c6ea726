namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Shared folder, file and placeholder names; changing a value changes output paths and placeholder
/// contents.
/// </summary>
public static class ArrangeNames
{
    /// <summary>
    /// Value to use in the schema name when the syntax omit it. Used to build
    /// target directories and database placeholders.
    /// </summary>
    public const string DefaultSchema = "dbo";

    /// <summary>
    /// Value to use in the database name when the syntax omit it. Used to build
    /// target directories and database placeholders.
    /// </summary>
    public const string UnspecifiedDatabase = "database_unspecified";

    /// <summary>
    /// Value to use in the database name for CREATE statements that do not specify a database.
    /// Used to build target directories and database placeholders.
    /// </summary>
    public const string DefaultDatabase = "defaultdb";

    /// <summary>
    /// Folder where input files are moved when no statement is recognized.
    /// </summary>
    public const string UnarrangedFolder = "unarranged_files";

    /// <summary>
    /// Folder where files with unrecoverable exceptions are moved.
    /// </summary>
    public const string ProblematicFolder = "problematic";

    /// <summary>
    /// Extension used to create arranged file names.
    /// </summary>
    public const string SqlExtension = ".sql";

    /// <summary>
    /// Extension of the files that are generated when an exception is thrown.
    /// </summary>
    public const string ProblematicExtension = ".sql.problematic";

    /// <summary>
    /// Directory where generated report files are located.
    /// </summary>
    public const string ReportsFolder = "Reports";

    /// <summary>
    /// Most input files have this suffix consider it when we are comparing file name.
    /// </summary>
    public const string ScriptFileSuffix = ".script.sql";

    /// <summary>
    /// File name where placeholders are saved.
    /// </summary>
    public const string PlaceholdersFileName = "database-placeholders.json";
}
