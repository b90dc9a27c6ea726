namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

using System.Collections.Generic;
using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// The output <see cref="ICodeUnitItem"/> for the EtlToDbt source type. One instance wraps
/// one <see cref="SsisPackageMetadata"/>, optionally together with the per-executable
/// conversion records and the package's target folder.
/// </summary>
public sealed record SsisCodeUnitItem(
    SsisPackageMetadata Package,
    IReadOnlyDictionary<string, SsisExecutableConversionRecord>? PerExecutableConversion = null,
    string? PackageTargetFolder = null) : ICodeUnitItem
{
    /// <summary>
    /// SSIS packages are non-SQL executables; the registry <see cref="CodeUnitKind"/>
    /// is OTHER.
    /// </summary>
    public CodeUnitKind Kind => CodeUnitKind.OTHER;

    /// <summary>The file path of the SSIS package.</summary>
    public string? FilePath => Package.FilePath;

    /// <summary>The package is identified by its file path.</summary>
    public string ObjectId => Package.FilePath;

    /// <summary>ETL package.</summary>
    public string ObjectType => "ETL";
}
