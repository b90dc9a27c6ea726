namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    /// <summary>
    /// Defaults below fill in missing workbook, sheet, stage and header settings, e.g. Sheet1 in
    /// excel_file.xlsx.
    /// </summary>
    public class SsisExcelSourceTransformation : Transformation
    {
        public const string DefaultHeaderRow = "YES";
        public const string DefaultStageName = "excel_source_stage";
        public const string DefaultSheetName = "Sheet1";
        public const string DefaultFileName = "excel_file.xlsx";

        /// <summary>
        /// Access-mode codes as carried in AccessMode; any other value is outside these three.
        /// </summary>
        public const int TableFromVariableAccessMode = 1;
        public const int SqlCommandAccessMode = 2;
        public const int SqlCommandFromVariableAccessMode = 3;

        /// <summary>
        /// Excel workbook file name or path
        /// </summary>
        public string? FileName { get; set; }

        /// <summary>
        /// Worksheet name to read from
        /// </summary>
        public string? SheetName { get; set; }

        /// <summary>
        /// Access mode: 1 = Table from Variable, 2 = SQL Command, 3 = SQL Command from Variable
        /// </summary>
        public int AccessMode { get; set; }

        /// <summary>
        /// SQL command for reading data (when AccessMode is
        /// SqlCommand or SqlCommandFromVariable)
        /// </summary>
        public string? SqlCommand { get; set; }

        public string PackageName { get; set; } = string.Empty;

        public string PackagePath { get; set; } = string.Empty;

        // Connection manager flags
        public bool IsConnectionManagerResolved { get; set; } = true;

        /// <summary>
        /// Connection manager identity fields default to empty and are filled only when the manager
        /// resolves.
        /// </summary>
        public string ConnectionManagerName { get; set; } = string.Empty;

        public string ConnectionManagerDtsId { get; set; } = string.Empty;

        public string ProjectScope { get; set; } = string.Empty;

        /// <summary>
        /// Connection string of the connection manager
        /// </summary>
        public string? ConnectionString { get; set; }

        /// <summary>
        /// Header row setting (YES or NO)
        /// </summary>
        public string HeaderRow { get; set; } = DefaultHeaderRow;

        /// <summary>
        /// Whether this source has a redirect row disposition for errors or warnings
        /// </summary>
        public bool HasRedirectRowDisposition { get; set; }

        /// <summary>
        /// Name of the stage to use when reading the Excel file
        /// </summary>
        public string StageName { get; set; } = DefaultStageName;

        /// <summary>
        /// Parameter mapping for variable-based properties (JSON string)
        /// For OpenRowset variables: {"TableName": "User::VariableName"}
        /// For SqlCommand variables: {"SqlCommand": "User::VariableName"}
        /// </summary>
        public string? ParameterMapping { get; set; }

        // Project-level connection fields

        public bool IsProjectLevelConnection { get; set; }

        public string? ConnectionManagerId { get; set; }

        public string? OpenRowsetVariable { get; set; }

        public string? SqlCommandVariable { get; set; }

        public string? ConnectionStringExpression { get; set; }
    }
}
