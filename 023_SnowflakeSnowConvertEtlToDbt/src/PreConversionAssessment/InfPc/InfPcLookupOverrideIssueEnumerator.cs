/*
 * Scans a parsed repository export for lookup instances whose SQL overrides can't be carried over,
 * and yields an assessment issue for each problem found. It walks repositories, then folders, then
 * named mappings, then the instances of type "Lookup Procedure". For each mapping it builds the
 * variable defaults and the list of driving sessions once, and every lookup instance in that
 * mapping shares them. Each lookup instance then gets two independent checks: its lookup SQL is
 * checked for unresolved variables, and its session SQL override is checked for whether it parses.
 * The whole walk is lazy, so nothing is resolved or checked until the caller iterates the result.
 */
using System.Collections.Generic;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc
{
    /// <summary>
    /// Walks a parsed <see cref="InfPcPowrmart"/> and yields one <see cref="InfPcLookupOverrideIssue"/>
    /// per scannable condition: a lookup invoked by a session whose SQL override has
    /// unresolved <c>$$PARAM</c> variables or fails to parse as SQL
    /// (see <see cref="InfPcLookupOverrideIssueDetector"/>).
    /// </summary>
    internal static class InfPcLookupOverrideIssueEnumerator
    {
        /// <summary>
        /// Because this is an iterator, any failure inside the walk only surfaces while the caller
        /// enumerates. The canParse delegate is passed through untouched to the unparseable check.
        /// </summary>
        internal static IEnumerable<InfPcLookupOverrideIssue> Enumerate(
            InfPcPowrmart powrmart,
            string languageName,
            IInfPcMigrationRegistry migrationRegistry,
            System.Func<string, bool> canParse)
        {
            foreach (var repository in powrmart.Repositories)
            {
                var repositoryName = repository.Name.GetName();
                foreach (var folder in repository.Folders)
                {
                    var folderName = folder.Name.Value.AsString() ?? string.Empty;
                    foreach (var mapping in folder.Mappings)
                    {
                        var mappingName = mapping.Name?.GetName();
                        // Sessions are looked up by mapping name, so a mapping with no name has
                        // nothing to match and is skipped whole.
                        if (string.IsNullOrEmpty(mappingName))
                        {
                            continue;
                        }

                        var variableDefaults = InfPcEmbeddedSqlEnumerator.BuildMappingVariableDefaults(mapping, folder, repository.Folders);
                        // ToList materialises the sessions once per mapping, so every lookup
                        // instance below reuses the same list and doesn't enumerate the sessions
                        // again.
                        var drivingSessions = InfPcEmbeddedSqlEnumerator
                            .EnumerateSessionsForMapping(folder, mappingName, migrationRegistry, repositoryName)
                            .ToList();

                        foreach (var instance in mapping.Instances)
                        {
                            // The match ignores case. An instance with a missing transformation
                            // type compares as null, is not equal, and is skipped.
                            if (string.Equals(instance.TransformationType.Value?.Value.AsString(), "Lookup Procedure", System.StringComparison.OrdinalIgnoreCase) is false)
                            {
                                continue;
                            }

                            var instanceName = instance.Name.Value.AsString();
                            if (string.IsNullOrEmpty(instanceName))
                            {
                                continue;
                            }

                            foreach (var issue in EnumerateInstance(drivingSessions, variableDefaults, folderName, instanceName, languageName, canParse))
                            {
                                yield return issue;
                            }
                        }
                    }
                }
            }
        }

        private static IEnumerable<InfPcLookupOverrideIssue> EnumerateInstance(
            IReadOnlyList<InfPcRecordedSession> drivingSessions,
            IReadOnlyDictionary<string, string> variableDefaults,
            string folderName,
            string instanceName,
            string languageName,
            System.Func<string, bool> canParse)
        {
            var (lookupSql, sessionSqlOverride) = InfPcSessionOverrideLineage.ResolveLookupSessionOverride(drivingSessions, instanceName);
            // An instance with neither lookup SQL nor a session override has nothing to check, so
            // it yields no issues.
            if (string.IsNullOrEmpty(lookupSql) && string.IsNullOrEmpty(sessionSqlOverride))
            {
                yield break;
            }

            var callerTransformationId = ResolveSessionCaller(drivingSessions, folderName, instanceName);
            // The issue is filed against the calling transformation's lineage id when one is
            // found, and otherwise against the bare instance name.
            var componentFullName = string.IsNullOrEmpty(callerTransformationId) ? instanceName : callerTransformationId;

            // The two checks don't depend on each other, so one instance yields zero, one or two
            // issues. When both apply, the unresolved-variable issue comes first.
            if (InfPcLookupOverrideIssueDetector.TryFindUnresolvedVariable(lookupSql, variableDefaults, out var unresolvedVariable))
            {
                yield return new InfPcLookupOverrideIssue(
                    IssueName.LookupOverrideUnresolvedVariable,
                    componentFullName,
                    new object[] { instanceName, unresolvedVariable });
            }

            // This check looks only at the session override, not at the lookup SQL used by the
            // variable check above.
            if (InfPcLookupOverrideIssueDetector.IsUnparseable(sessionSqlOverride, canParse))
            {
                yield return new InfPcLookupOverrideIssue(
                    IssueName.LookupOverrideUnparseable,
                    componentFullName,
                    new object[] { languageName });
            }
        }

        /// <summary>
        /// Returns the caller lineage id of the first override edge for this lookup, or null when
        /// there is no edge. Returning from inside the loop stops the edge enumeration after its
        /// first item.
        /// </summary>
        private static string? ResolveSessionCaller(
            IReadOnlyList<InfPcRecordedSession> drivingSessions,
            string folderName,
            string instanceName)
        {
            foreach (var edge in InfPcSessionOverrideLineage.EnumerateLookupOverrideEdges(drivingSessions, folderName, instanceName))
            {
                return edge.CallerLineageId;
            }

            return null;
        }
    }
}
