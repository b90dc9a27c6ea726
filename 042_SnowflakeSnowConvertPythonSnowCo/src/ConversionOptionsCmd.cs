/*
 * The CommandLine library fills this class from the parsed command line, and each Option attribute
 * binds a property to a switch named by the CommandLineOptions constants. Input and output must
 * always be supplied, and any other switch falls back to its Default when omitted.
 * IsEnableJupyterConversion has no attribute and is computed from KeepDbxFormat.
 */
using CommandLine;

namespace Snowflake.SnowConvert.PythonSnow.Configuration;

public class ConversionOptionsCmd
{
    [Option(CommandLineOptions.ShortForm.Input, CommandLineOptions.LongForm.Input, 
        Required = true, 
        HelpText = "The path to the folder or file containing the input source code.")]
    public string? Input { get; set; }
    
    [Option(CommandLineOptions.ShortForm.Output, CommandLineOptions.LongForm.Output, 
        Required = true, 
        HelpText = "The path to the output folder where the converted code and reports will be stored.")]
    public string? OutputDirectory { get; set; }
    
    [Option(CommandLineOptions.ShortForm.Assessment, CommandLineOptions.LongForm.Assessment, 
        Required = false, 
        HelpText = "Flag to indicate if the SMA should run in assessment mode.", 
        Default = false)]
    public bool IsAssessmentMode { get; set; }
    
    /// <summary>
    /// Stays null when -m is omitted.
    /// </summary>
    [Option(CommandLineOptions.ShortForm.MapDirectory, CommandLineOptions.LongForm.MapDirectory,
        Required = false,
        HelpText = "The path to the custom map folder where the custom mapping files are stored.",
        Default = null)]
    public string? CustomMapDirectory { get; set; }
    /// <summary>
    /// This is a flag switch, so passing -x alone sets it to true.
    /// </summary>
    [Option(CommandLineOptions.ShortForm.KeepDbxFormat, CommandLineOptions.LongForm.KeepDbxFormat,
        Required = false,
        HelpText = "Flag to indicate if the user want to let Databricks notebooks with the original format.",
        Default = false)]
    public bool KeepDbxFormat { get; set; }
    
    /// <summary>
    /// Inverts KeepDbxFormat, so notebooks are converted unless -x is given: with no -x,
    /// KeepDbxFormat is false and this is true.
    /// </summary>
    public bool IsEnableJupyterConversion => !KeepDbxFormat;
    
    /// <summary>
    /// Accepts any string and is "Databricks" when -f is omitted.
    /// </summary>
    [Option(CommandLineOptions.ShortForm.SqlFlavor, CommandLineOptions.LongForm.SqlFlavor,
        Required = false,
        HelpText = "Database engine syntax to be used when a SQL command is detected.",
        Default = "Databricks")]
    public string SqlFlavor { get; set; }
    /// <summary>
    /// Set to true by passing -d.
    /// </summary>
    [Option(CommandLineOptions.ShortForm.DisableCheckpoints, CommandLineOptions.LongForm.DisableCheckpoints,
        Required = false,
        HelpText = "Flag to indicate if the checkpoints.json file should not be generated.",
        Default = false)]
    public bool DisableCheckpointsJsonFileGeneration { get; set; }
}
