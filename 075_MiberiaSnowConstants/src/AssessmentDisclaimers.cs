/*
 * Holds fixed English texts for assessment reports. The three numbered FilesNotGeneratedWarning
 * parts, read in order 1 to 3, make up one warning sentence, so each part must keep its wording
 * for the sentence to join up.
 */
namespace Miberia.Snow.Constants;

public static class AssessmentDisclaimers
{
    public const string Preprocessed = "The input files for this conversion were pre-processed with SnowConvert's default pre-processing script.";
    public const string FilesNotGenerated = "Notes on Output Files Not Generating";
    public const string FilesNotGeneratedWarning1 = "WARNING: One or more files from the";
    public const string FilesNotGeneratedWarning2 = "migration were not generated.";
    public const string FilesNotGeneratedWarning3 = "Check end of report for more information.";
    /// <summary>
    /// The leading asterisk belongs to the text itself.
    /// </summary>
    public const string SnowScript = "*Stored Procedures were migrated to the Snowflake Scripting language.";
    public const string CheckMissingObjectReferences = "Check out the ObjectReferences and MissingObjectReferences report for more information about missing dependencies and SSC-NORVEVEX-0007.";
}
