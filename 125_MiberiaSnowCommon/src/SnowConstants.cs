/*
 * Shared string constants: settings keys, workspace file names and extensions, repository snapshot
 * names, script file extensions and message text.
 */
namespace Miberia.Snow.Common;

public static class SnowConstants
{
    public const string AssessmentDirectory = "AssessmentDirectory";
    /// <summary>
    /// The workspace file names carry their extension; the ETL and tblwsp workspaces also have
    /// extension constants with a leading dot.
    /// </summary>
    public const string WorkspaceInputFile = "input.wsp";
    public const string WorkspaceInputFileFull = "input.full.wsp";
    public const string EtlWorkspaceInputFile = "etl_input.etlwsp";
    public const string EtlWorkspaceExtension = ".etlwsp";
    public const string SeldavexWorkspaceInputFile = "input.tblwsp";
    public const string SeldavexWorkspaceExtension = ".tblwsp";
    public const string Encoding = "Encoding";
    public const string SourceLanguage = "SourceLanguage";
    public const string Teradata = "Teradata";
    public const string IsInputDirectory = "IsInputDirectory";
    public const string Miberia = ".miberia";
    public const string CommonTask = "common task";
    public const string AssessmentModel = "AssessmentModel";
    public const string CustomSchema = "CustomSchema";
    public const string Database = "Database";
    public const string RenamingFile = "RenamingFile";
    public const string CommonEFDirectory = "CommonEF";
    /// <summary>
    /// Both snapshot names are the CommonEF directory name plus a hyphen and a suffix.
    /// </summary>
    public const string SymbolRepositorySnapshot = "CommonEF-symbols";
    public const string LineageRepositorySnapshot = "CommonEF-lineage";
    public const string ProjectName = "ProjectName";
    public const string NoCategorySpecified = "No category specified";
    /// <summary>
    /// Script extensions are stored without a leading dot, unlike the workspace extensions above,
    /// so a dot must be added or stripped before comparing with a full extension.
    /// </summary>
    public const string BteqExtension = "bteq";
    public const string BtqExtension = "btq";
    public const string MlExtension = "ml";
    public const string MldExtension = "mld";
    public const string MLoadExtension = "mload";
    public const string TpumpExtension = "tpump";
    public const string TpExtension = "tp";
    public const string FLoadExtension = "fload";
    public const string FlExtension = "fl";
    public const string TptExtension = "tpt";
    /// <summary>
    /// SqlExtension is lower case for file extensions, while Sql is upper case text.
    /// </summary>
    public const string SqlExtension = "sql";
    public const string Sql = "SQL";
    public const string PuPrFeature = "PuPr Feature:";
    /// <summary>
    /// The leading and trailing spaces are part of the value, so joining it between a message and a
    /// list needs no extra spacing.
    /// </summary>
    public const string UdfToProcedureEwiArgPrefix = " BECAUSE IT CONTAINS THE FOLLOWING: ";
}
