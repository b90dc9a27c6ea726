using System.Collections.ObjectModel;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

/// <summary>
/// Constansts for the file extensions that Spark SMA reads and writes
/// </summary>
public static class FileExtensions
{
    /// <summary>
    /// Constants for the supported source code extensions
    /// </summary>
    public static class SourceCode
    {
        /// <summary>
        /// Python source code file extension
        /// </summary>
        public const string PythonSourceCode = ".py";
        
        /// <summary>
        /// Jupyter notebook file extension
        /// </summary>
        public const string JupyterNotebook = ".ipynb";
        
        /// <summary>
        /// Python notebook file extension
        /// </summary>
        public const string PythonDatabricksNotebook = ".python";
        
        /// <summary>
        /// Scala source code file extension
        /// </summary>
        public const string ScalaSourceCode = ".scala";
        
        /// <summary>
        /// Scala notebook file extension
        /// </summary>
        public const string ScalaDatabricksNotebook = ".scala";
        
        /// <summary>
        /// Sql source code source file extension
        /// </summary>
        public const string SqlSourceCode = ".sql";

        /// <summary>
        /// HiveSql source code source file extension
        /// </summary>
        public const string HiveSqlSourceCode = ".hql";
        
        /// <summary>
        /// Sql databricks notebook file extension
        /// </summary>
        public const string SqlDatabricksNotebook = ".sql";
    }

    /// <summary>
    /// Extensions include the leading dot, so callers compare against a file's full extension text.
    /// </summary>
    public const string DatabricksArchiveExtension = ".dbc";
    public const string InventoryPamExtension = ".pam";
    public const string InventoryJsonExtension = ".json";
    public const string InventoryCsvExtension = ".csv";
    public const string ReportDocxExtension = ".docx";
    public const string LogExtension = ".log";
    /// <summary>
    /// Shares its value with the SQL source extension, so ".sql" alone does not tell a snippet from
    /// source.
    /// </summary>
    public const string SnippetSqlExtension = ".sql";
    
    /// <summary>
    /// Lists every SourceCode constant. Some values appear more than once because notebook and
    /// source variants share an extension.
    /// </summary>
    public static readonly ReadOnlyCollection<string> SourceCodeExtensions = new([
        SourceCode.PythonSourceCode,
        SourceCode.JupyterNotebook,
        SourceCode.PythonDatabricksNotebook,
        SourceCode.ScalaSourceCode,
        SourceCode.ScalaDatabricksNotebook,
        SourceCode.SqlSourceCode,
        SourceCode.HiveSqlSourceCode,
        SourceCode.SqlDatabricksNotebook
    ]);

    /// <summary>
    /// JSON is not listed here. It is grouped under ReportExtensions.
    /// </summary>
    public static readonly ReadOnlyCollection<string> InventoryExtensions = new([
        InventoryPamExtension,
        InventoryCsvExtension
    ]);

    public static readonly ReadOnlyCollection<string> LogExtensions = new([
        LogExtension
    ]);

    /// <summary>
    /// JSON output counts as a report alongside DOCX.
    /// </summary>
    public static readonly ReadOnlyCollection<string> ReportExtensions = new([
        ReportDocxExtension,
        InventoryJsonExtension
    ]);

    public static readonly ReadOnlyCollection<string> SnippetExtensions = new([
        SnippetSqlExtension
    ]);
}
