/*
 * Declares the command-line switches for this conversion on top of the shared ConversionOptionsCmd
 * set. The CommandLine parser fills each property by matching its Option name. All are optional.
 * When omitted, the format and numeric settings fall back to text defaults, the two enum settings
 * to SnowScript and Tera, and the flags to false.
 */
using Miberia.Snow.Constants;
using CommandLine;

namespace Miberia.Snow.Configuration;

public class ConversionOptionsCmdT12 : ConversionOptionsCmd
{
    /// <summary>
    /// Typed as a string with the textual default "10", so the parser accepts any text here, not
    /// only integers.
    /// </summary>
    [Option("CharacterToApproximateNumber", Required = false, HelpText = "Integer value for the CHARACTER to Approximate Number transformation", Default = "10")]
    public string CharacterToApproximateNumber { get; set; }

    /// <summary>
    /// This and the next three format settings are plain strings that the parser does not validate.
    /// Omitting DefaultDateFormat, for example, yields "YYYY/MM/DD".
    /// </summary>
    [Option("DefaultDateFormat", Required = false, HelpText = "String value for the Default DATE format.", Default = "YYYY/MM/DD")]
    public string DefaultDateFormat { get; set; }
    
    [Option("DefaultTimeFormat", Required = false, HelpText = "String value for the Default TIME format.", Default = "HH:MI:SS.FF6")]
    public string DefaultTimeFormat { get; set; }
    
    [Option("DefaultTimestampFormat", Required = false, HelpText = "String value for the Default TIMESTAMP format.", Default = "YYYY/MM/DD HH:MI:SS.FF6")]
    public string DefaultTimestampFormat { get; set; }
    
    [Option("DefaultTimezoneFormat", Required = false, HelpText = "String value for the Default TIMEZONE format.", Default = "GMT-5")]
    public string DefaultTimezoneFormat { get; set; }

    /// <summary>
    /// Has a one-letter alias, so -q works as well as --scriptsTargetLanguage. The given value is
    /// matched to a TargetLanguages member name.
    /// </summary>
    [Option('q', "scriptsTargetLanguage", Default = TargetLanguages.SnowScript, Required = false, HelpText = "(Default: SnowScript) The target language for BTEQ and MLOAD scripts. Currently supported are: Python and SnowScript")]
    public TargetLanguages ScriptsTargetLanguage { get; set; }

    [Option(longName: "replaceDeleteAllToTruncate", Required = false, HelpText = "Flag to indicate whether Delete All statements must be replaced to Truncate or not", Default = false)]
    public bool ReplaceDeleteAllToTruncate { get; set; }
    
    [Option(longName: "splitPeriodDataType", Required = false, HelpText = "Flag to indicate whether SnowConvert should migrate period data types as two data fields.", Default = false)]
    public bool SplitPeriodDataType { get; set; }

    [Option(longName: "generateStoredProcedureTags", Required = false, HelpText = "Flag to indicate whether the SQL statements in Stored Procedures will be tagged on the converted code.", Default = false)]
    public bool GenerateStoredProcedureTags { get; set; }
    
    /// <summary>
    /// The dependency on -s stated in the help text is not checked here, so this flag parses even
    /// when -s is absent.
    /// </summary>
    [Option(longName: "displaceDatabaseAsSchema", Required = false, HelpText = "This flag must be used in conjunction with -s parameter. When migrating from Teradata, it will displace source's databases from being schemas on the output.", Default = false)]
    public bool DisplaceDatabaseAsSchema { get; set; }

    [Option(longName: "disableTopologicalLevelReorder", Required = false, HelpText = "Flag to indicate whether topological level reorder will be generated on the converted code.", Default = false)]
    public bool DisableTopologicalLevelReorder { get; set; }

    [Option('n', "SessionMode", Default = TdSessionMode.Tera, Required = false, HelpText = "(Default: Tera) The session mode used for the input code. Currently supported: Tera and Ansi")]
    public TdSessionMode SessionMode { get; set; }

    [Option(longName: "disableCollateForCaseSpecification", Required = false, HelpText = "Disables using COLLATE to define case sensitivity, when selected, queries will be modified with UPPER instead.", Default = false)]
    public bool DisableCollateForCaseSpecification { get; set; }

    /// <summary>
    /// Uses a hyphenated long name, unlike most switches in this class, so it must be typed exactly
    /// as disable-use-database-generation.
    /// </summary>
    [Option(longName: "disable-use-database-generation", Required = false, HelpText = "Flag to indicate whether USE DATABASE statements should be suppressed in the converted output.", Default = false)]
    public bool DisableUseDatabaseGeneration { get; set; }

}
