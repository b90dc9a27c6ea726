/*
 * Identifies one code unit by its name, categories and type, deployment order, parent, and both
 * its source and Snowflake-prefixed database, schema and name, plus its source language.
 */
using Miberia.Assessment.AssessmentMode.Reporter;

namespace Miberia.Snow.Assessment;

/// <summary>
/// A struct with init-only properties, so values are set only in an object initializer and each
/// assignment copies every field.
/// </summary>
public struct CodeUnitIdentity
{
    public string Name { get; init; }
    public string CodeUnitCategory { get; init; }
    public TopLevelCategory Category { get; init; }
    public TopLevelType Type { get; init; }
    public string DeploymentOrder { get; init; }
    public string CodeUnitType { get; init; }
    public string ParentID { get; init; }
    public string ParentCategory { get; init; }
    public string ObjectDb { get; init; }

    public string SnowflakeDatabase { get; init; }

    public string SnowflakeSchema { get; init; }

    public string SnowflakeName { get; init; }

    public string SourceDatabase { get; init; }

    public string SourceSchema { get; init; }

    public string SourceName { get; init; }
    public string SourceLanguage { get; init; }
}
