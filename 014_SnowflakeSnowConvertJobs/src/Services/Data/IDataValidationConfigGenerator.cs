/*
 * Declares the data-validation counterpart of the migration config generator. It has the same
 * three entry points: a project root with metadata, options alone, or caller-supplied table
 * metadata. Each returns a Result wrapping a DataValidationConfigGenerationResult.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using FindOptions = Snowflake.SnowConvert.CodeUnitRegistry.FindOptions;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Generates data-validation workflow configurations from the project.
/// </summary>
public interface IDataValidationConfigGenerator
{
    /// <summary>
    /// Needs both the project root and its metadata, and options shape the output.
    /// </summary>
    Result<DataValidationConfigGenerationResult> Generate(string projectRoot, ProjectMetadata projectMetadata, DataValidationConfigGenerationOptions options);

    /// <summary>
    /// Receives only the options, so its output cannot depend on any project or source table.
    /// </summary>
    Result<DataValidationConfigGenerationResult> GenerateTemplate(DataValidationConfigGenerationOptions options);

    /// <summary>
    /// The read-only list fixes the table set before the call, and ObjectMetadataDto resolves
    /// through the imported Models namespace.
    /// </summary>
    Result<DataValidationConfigGenerationResult> GenerateFromSource(IReadOnlyList<ObjectMetadataDto> tables, DataValidationConfigGenerationOptions options);
}
