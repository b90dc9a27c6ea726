/*
 * Validates how code units are selected for a project: a WHERE clause and a selector path are
 * rejected together on every dialect. Unless the caller bypasses the dialect gate, dialects in the
 * code-unit registry list may use only a WHERE clause, and all other dialects may use only a
 * selector path.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Validation
{
    public static class WhereSelectorValidation
    {
        public static Result Validate(string whereClause, string selectorPath, ProjectMetadata metadata, bool bypassCodeUnitRegistryDialectGate = false)
        {
            // selectorPath and whereClause are mutually exclusive. Reject up-front
            // on all source dialects.
            if (!string.IsNullOrWhiteSpace(whereClause) && !string.IsNullOrWhiteSpace(selectorPath))
            {
                return Result.Failure("PRJ0026", Array.Empty<(string, object)>());
            }

            // The bypass applies only after the exclusivity check, so supplying both inputs still
            // fails with PRJ0026.
            if (bypassCodeUnitRegistryDialectGate)
            {
                return Result.Success();
            }

            bool sourceDialectSupportsAnalyzerOutputRegistry = DatabaseCapabilities.CodeUnitRegistryDialects.Contains(metadata.SourceDialect);
            // Example: a registry dialect with a selector path fails with PRJ0024, and a
            // non-registry dialect with a WHERE clause fails with PRJ0025; with neither input set,
            // validation always passes.
            if (!string.IsNullOrWhiteSpace(selectorPath) && sourceDialectSupportsAnalyzerOutputRegistry)
            {
                return Result.Failure("PRJ0024", ("dialects", metadata.SourceDialect));
            }
            else if (!string.IsNullOrWhiteSpace(whereClause) && !sourceDialectSupportsAnalyzerOutputRegistry)
            {
                return Result.Failure("PRJ0025", ("dialects", metadata.SourceDialect));
            }
            return Result.Success();
        }
    }
}
