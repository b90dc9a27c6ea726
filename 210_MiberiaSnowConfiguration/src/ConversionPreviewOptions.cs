/*
 * Holds one command-line flag, off unless given, asking to split package procedures and functions
 * into separate files.
 */
using CommandLine;

namespace Miberia.Snow.Configuration;

public class ConversionPreviewOptions
{
    [Option("SplitPackages", Required = false, HelpText = "Flag to indicate whether the user wants to split the package's procedures and functions into single files", Default = false)]
    public bool SplitPackages { get; set; }
}
