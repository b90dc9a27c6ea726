/*
 * Adds a single optional flag, off by default, to the shared ConversionOptionsCmd switches for
 * suppressing USE DATABASE output.
 */
using CommandLine;

namespace Miberia.Snow.Configuration;

public class ConversionOptionsCmdTSql : ConversionOptionsCmd
{
    [Option(longName: "disable-use-database-generation", Required = false, HelpText = "Flag to indicate whether USE DATABASE statements should be suppressed in the converted output.", Default = false)]
    public bool DisableUseDatabaseGeneration { get; set; }
}
