using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

/// <summary>
/// Shared base interface for PySparkContext and ScalaContext
/// </summary>
public interface IPySclContext : IContext, IContextItem
{
    /// <summary>
    /// The current package that is being processed. This is used to resolve the correct symbol qualified names
    /// </summary>
    string PythonCurrentPackageName { get; set; }

    /// <summary>
    /// The current package that is being processed. This is used to resolve the correct symbol qualified names
    /// </summary>
    string ScalaCurrentPackageName { get; set; }

    /// <summary>
    /// Contains the last resolved symbol by the reference resolver
    /// </summary>
    IPySymbolResolver PySymbolResolver { get; set; }
    
    /// <summary>
    /// Gets or sets the mapping dictionaries used to map names from a flavor to snowpark
    /// </summary>
    IMappingDictionaries MappingDictionaries { get; set; }

    /// <summary>
    /// Gets the conversion status data
    /// </summary>
    ConversionStatusData ConversionStatusData { get; set; }
    /// <summary>
    /// Conversion status of Dbx elements, held separately from ConversionStatusData.
    /// </summary>
    ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }

    /// <summary>
    /// Identifier for the file being processed.
    /// </summary>
    string FileId { get; }

    /// <summary>
    /// Counter of package scopes opened; it has a setter, so callers update it themselves.
    /// </summary>
    int PackageScopesOpened { get; set; }

    /// <summary>
    /// Unlike PySymbolResolver, this resolver has no setter, so callers cannot replace it.
    /// </summary>
    ISclSymbolResolver SclSymbolResolver { get; }

    NotebookType NotebookType { get; }
}
