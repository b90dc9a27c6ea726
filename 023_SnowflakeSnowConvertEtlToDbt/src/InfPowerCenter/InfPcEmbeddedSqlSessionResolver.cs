/*
 * Finds the sessions that run a mapping and pulls the SQL attributes those sessions set on
 * specific transformation instances. EmitSessionScopedFragments relies on
 * EnumerateSessionsForMapping, which prefers the migration registry and otherwise scans the
 * folder's own workflows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

public static class InfPcEmbeddedSqlSessionResolver
{
    public static IEnumerable<InfPcRecordedSession> EnumerateSessionsForMapping(
        InfPcFolder folder,
        string mappingName,
        IInfPcMigrationRegistry? migrationRegistry,
        string? repositoryName)
    {
        // The registry is keyed by repository and folder name, with a null folder name becoming
        // empty, and then by mapping name; a miss at either level falls through to the folder
        // scan.
        if (migrationRegistry is not null
            && migrationRegistry.TryGetSessionsByMapping(repositoryName, folder.Name.Value.AsString() ?? string.Empty, out var byMapping)
            && byMapping.TryGetValue(mappingName, out var withCrossFolder))
        {
            return withCrossFolder;
        }

        // Null Workflows or Sessions collections count as empty. Session mapping names are trimmed
        // and compared case-insensitively, while mappingName itself is not trimmed.
        return folder.Workflows?.SelectMany(workflow =>
            workflow.Sessions?
                .Where(session => string.Equals(session.MappingName?.Value?.AsString()?.Trim(), mappingName, System.StringComparison.OrdinalIgnoreCase))
                .Select(session => InfPcRecordedSessionExtractor.Extract(session, workflow))
            ?? Enumerable.Empty<InfPcRecordedSession>()
        ) ?? Enumerable.Empty<InfPcRecordedSession>();
    }

    public static IEnumerable<EmbeddedSqlFragment> EmitSessionScopedFragments(
        InfPcFolder folder,
        string folderName,
        string mappingName,
        string instanceName,
        string sessionInstanceType,
        string transformationType,
        SourceLanguage? dialect,
        IInfPcMigrationRegistry? migrationRegistry,
        string? repositoryName,
        params string[] attributeNames)
    {
        foreach (var session in EnumerateSessionsForMapping(folder, mappingName, migrationRegistry, repositoryName))
        {
            var workflowName = session.WorkflowName?.Trim();
            // Sessions without a workflow or session name are skipped, because both go into the
            // lineage id.
            if (string.IsNullOrEmpty(workflowName)) continue;
            var sessionName = session.SessionName?.Trim();
            if (string.IsNullOrEmpty(sessionName)) continue;

            foreach (var sessionInstance in session.TransformationInstances)
            {
                // sessionInstanceType decides which session instances match, while
                // transformationType only goes into the lineage id; the instance name is matched
                // trimmed and case-insensitively.
                if (!string.Equals(sessionInstance.TransformationType, sessionInstanceType, StringComparison.OrdinalIgnoreCase)) continue;
                if (!string.Equals(sessionInstance.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase)) continue;

                var lineageId = InfPcNameUtilities.FormatSessionTransformationId(
                    folderName,
                    workflowName!,
                    sessionName!,
                    instanceName,
                    transformationType);

                foreach (var attributeName in attributeNames)
                {
                    // Missing or blank attributes emit nothing, and values are used untrimmed,
                    // unlike in EnumerateNonEmptyAttributes.
                    if (!sessionInstance.Attributes.TryGetValue(attributeName, out var value)) continue;
                    if (string.IsNullOrWhiteSpace(value)) continue;

                    yield return InfPcEmbeddedSqlFragmentFactory.Create(value, lineageId, attributeName, dialect);
                }
            }
        }
    }
}
