/*
 * Declares the contract for building data-migration configurations. It has three entry points that
 * all return the same Result-wrapped outcome and differ only in their input: a project root with
 * its metadata, the options alone, or table metadata handed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Generates data-migration workflow configurations from the project.
/// </summary>
public interface IDataMigrationConfigGenerator
{
    /// <summary>
    /// Takes the project location and its already-loaded metadata together, so both must describe
    /// the same project.
    /// </summary>
    Result<DataMigrationConfigGenerationResult> Generate(string projectRoot, ProjectMetadata projectMetadata, DataMigrationConfigGenerationOptions options);

    Result<DataMigrationConfigGenerationResult> GenerateTemplate(DataMigrationConfigGenerationOptions options);

    /// <summary>
    /// Works from the caller's table list instead of a project, so no project root or metadata is
    /// involved and the caller fixes which tables are covered.
    /// </summary>
    Result<DataMigrationConfigGenerationResult> GenerateFromSource(IReadOnlyList<Databases.Abstractions.Models.ObjectMetadataDto> tables, DataMigrationConfigGenerationOptions options);
}
