/*
 * Fixed output folder names and input file names, kept as string constants so each is spelled
 * once.
 */
namespace Miberia.Snow.SSISInventory.Constants;

public static class SSISConstants
{
    public const string ModifiedPackagesFolderName = "repointing_output";

    public const string ExtractedSqlScriptsFolderName = "ssis_extracted_sql_scripts";

    public const string ConsolidatedScriptsFolderName = "consolidated_scripts";
    public const string LogsFolderName = "Logs";

    /// <summary>
    /// The file names carry their extensions (.csv, .wsp), while the folder names carry none.
    /// </summary>
    public const string ConnectionMappingsFileName = "ssis_connection_mappings.csv";
    
    public const string InputWorkspaceFileName = "input.wsp";


}
