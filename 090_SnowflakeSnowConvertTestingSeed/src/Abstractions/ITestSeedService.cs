using System.Threading.Tasks;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testing.Seed.Models;
using System;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Supported source SQL dialect for parsing and code unit registry.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SourceDialect
{
    /// <summary>
    /// The numeric values are fixed, and Unknown = 0 makes a default or unset value read as
    /// unknown. Renumbering would change any persisted integer values.
    /// </summary>
    [EnumMember(Value = "Unknown")]
    Unknown = 0,
    
    [EnumMember(Value = "Oracle")]
    Oracle = 1,
    
    [EnumMember(Value = "Teradata")]
    Teradata = 2,
    
    [EnumMember(Value = "SqlServer")]
    SqlServer = 3,
    
    [EnumMember(Value = "BigQuery")]
    BigQuery = 4,
    
    [EnumMember(Value = "Redshift")]
    Redshift = 5,
    
    [EnumMember(Value = "Greenplum")]
    Greenplum = 6,
    
    [EnumMember(Value = "Sybase")]
    Sybase = 7,
    
    [EnumMember(Value = "Postgresql")]
    Postgresql = 8,
    
    [EnumMember(Value = "Netezza")]
    Netezza = 9,
    
    [EnumMember(Value = "Databricks")]
    Databricks = 10,
    
    [EnumMember(Value = "Spark")]
    Spark = 11,
    
    [EnumMember(Value = "Vertica")]
    Vertica = 12,
    
    [EnumMember(Value = "Hive")]
    Hive = 13,
    
    [EnumMember(Value = "Db2")]
    Db2 = 14,
    
    [EnumMember(Value = "Druid")]
    Druid = 15,

    [EnumMember(Value = "Snowflake")]
    Snowflake = 16,
}

/// <summary>
/// The service is disposable, so callers must dispose it after ExecuteAsync to release what it
/// holds.
/// </summary>
public interface ITestSeedService : IDisposable
{
    /// <summary>
    /// Gets the languages supported by this test seed service.
    /// </summary>
    IEnumerable<SourceDialect> SupportedLanguages { get; }

    /// <summary>
    /// Executes the test generation process based on the provided options.
    /// </summary>
    Task<TestSeedResult> ExecuteAsync(SeedOptions options);
}
