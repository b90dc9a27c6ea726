/*
 * Declares the Oracle-specific command-line switches on top of the shared ConversionOptionsCmd
 * set. The CommandLine parser fills each property by matching its Option name. Every switch is
 * optional, and the boolean flags default to false, so they stay off unless passed.
 */
using System.Diagnostics.CodeAnalysis;
using CommandLine;

namespace Miberia.Snow.Configuration;

/// <summary>
/// Code-coverage tools skip this class; it holds only attribute-bound properties.
/// </summary>
[ExcludeFromCodeCoverage]
public class ConversionOptionsCmdOra : ConversionOptionsCmd
{
    [Option(longName: "disableSynonym", Required = false, HelpText = "Flag to indicate whether or not Synonyms should be transform. By default it's set to TRUE.", Default = false)]
    public bool DisableSynonym { get; set; }

    [Option("executeOracleLineage", Required = false, HelpText = "Flag to indicate whether the Lineage feature should be executed for Oracle migrations.", Default = false)]
    public bool ExecuteOracleLineage { get; set; }

    [Option("disablePackagesAsSchemas", Required = false, HelpText = "Flag to indicate whether or not the Packages should be transformed to new Schemas.", Default = false)]
    public bool DisablePackagesAsSchemas { get; set; }

    /// <summary>
    /// Declared with new, so this and the next property hide same-named base-class members. Code
    /// that reads them through a ConversionOptionsCmd reference sees the base member, not the value
    /// parsed here.
    /// </summary>
    [Option("disableDateAsTimestamp", Required = false, HelpText = "Flag to indicate whether DATE columns and functions should be transformed to TIMESTAMP.", Default = false)]
    public new bool DisableDateAsTimestamp { get; set; }

    [Option("outerJoinsToOnlyAnsiSyntax", Required = false, HelpText = "Flag to indicate whether Outer Joins should be transformed to only ANSI syntax.", Default = false)]
    public new bool OuterJoinsToOnlyAnsiSyntax { get; set; }

    [Option("enableRowIdConversion", Required = false, HelpText = "Transform Oracle ROWID and UROWID locators to generated SC_ROW_UID values.", Default = false)]
    public bool EnableRowIdConversion { get; set; }

    [Option("SplitPackages", Required = false, HelpText = "Flag to indicate whether user wants to split the packages Procedures and Function into single files", Default = false)]
    public bool SplitPackages { get; set; }

    /// <summary>
    /// The switch name DataTypeCustomizationFile differs from the property name. With no Default
    /// given, the property stays null when the switch is omitted.
    /// </summary>
    [Option("DataTypeCustomizationFile", Required = false, HelpText = "The path to the file that specifies the transformation for certain data types.")]
    public string DataTypeCustomization { get; set; }
}
