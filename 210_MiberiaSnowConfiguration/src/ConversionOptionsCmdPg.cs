/*
 * Adds one optional boolean command-line switch to the inherited conversion options.
 */
using System.Diagnostics.CodeAnalysis;
using CommandLine;

namespace Miberia.Snow.Configuration;

[ExcludeFromCodeCoverage]
public class ConversionOptionsCmdPg: ConversionOptionsCmd
{
    /// <summary>
    /// Omitting --arrange leaves Arrange false, and passing it sets Arrange true.
    /// </summary>
    [Option("arrange", Required = false, HelpText = "Flag to indicate whether the tool needs to arrange the code before its translation",
        Default = false)]
    public bool Arrange { get; set; }
}
