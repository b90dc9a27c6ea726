namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

/// <summary>
/// Restrictions on the dependency types that are allowed.
/// </summary>
public enum DependencyType
{
    /// <summary>
    /// Unknown type of dependency.
    /// </summary>
    Unknown,

    /// <summary>
    /// File dependency is a file that is located in the user code.
    /// Example: import notebook1.py
    /// </summary>
    UserCodeFile,

    /// <summary>
    /// Input/Output source dependency is a file that is located in external storage systems like AWS, Azure, etc.
    /// Example: input.table('S3/df.parquet')
    /// </summary>
    IOSources,

    /// <summary>
    /// Third-party library is a library that is external to the user code files, but is included in the environment.
    /// Example: pandas, django.
    /// </summary>
    ThirdPartyLibraries,

    /// <summary>
    /// Unknown third-party library is a library that is external to the user code files and the type of library is unknown.
    /// Example: xmlnode.
    /// </summary>
    UnknownLibraries,

    /// <summary>
    /// Database objects are database engine objects. It can be source or third party database engine objects.
    /// Example: table, views
    /// </summary>
    SqlObject,

    // The names the dependency calculators of 050 use.
    File = UserCodeFile,
    FILE = UserCodeFile,
    UserCode = UserCodeFile,
    Io = IOSources,
    ThirdPartyLibrary = ThirdPartyLibraries,
    SqlObjectReference = SqlObject,
}
