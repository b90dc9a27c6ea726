/*
 * Checks each mapping pair's target SQL against the parsed coverage operations and records which
 * operation ids it maps to. Each target is normalized, split into statements, and each statement
 * is parsed; a statement counts only if it yields exactly one operation whose exact signature
 * matches exactly one given operation. Every failed step adds to a missing count. A pair is
 * rule_verified only when it has at least one id, nothing missing, and a kind other than absorbed
 * or unsupported; otherwise it is unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.Testing.Coverage;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

internal static class EngineMappingResolver
{
    /// <summary>
    /// A null mapping or null Pairs yields an empty list.
    /// </summary>
    internal static List<CoverageRelationship> Resolve(
        MappingFile mapping, IReadOnlyList<CoverageOperation> operations) =>
        mapping?.Pairs?.Select(pair =>
        {
            var targets = new List<string>();
            var missing = 0;
            foreach (var target in pair.Targets ?? [])
            {
                var scanned = SnowflakeSqlScanner.Scan(
                    EndpointParser.NormalizeEngineOutput(target), null);
                // Target text that scans to no statements counts as one missing item.
                if (scanned.Count == 0)
                {
                    missing++;
                }
                foreach (var statement in scanned)
                {
                    List<CoverageOperation> parsedOperations;
                    try
                    {
                        parsedOperations = EndpointParser.Parse(statement.Text, "mapping").Operations;
                    }
                    catch (InvalidDataException)
                    {
                        missing++;
                        continue;
                    }
                    catch (InvalidOperationException)
                    {
                        missing++;
                        continue;
                    }
                    // Zero or several parsed operations pass null, which Match counts as missing.
                    Match(parsedOperations.Count == 1 ? parsedOperations[0].ExactSignature : null);
                }
            }
            void Match(string signature)
            {
                var matches = operations.Where(operation => operation.ExactSignature == signature).ToList();
                // No match, an ambiguous match and an already collected id each count as missing;
                // for example, one uniquely matched target plus one that matches two operations
                // gives one id and missing 1, so the pair is unknown.
                if (signature != null && matches.Count == 1 && !targets.Contains(matches[0].Id))
                {
                    targets.Add(matches[0].Id);
                }
                else
                {
                    missing++;
                }
            }
            return new CoverageRelationship(pair.SourceLineStart, pair.SourceLineEnd,
                targets.Count > 0 && missing == 0 &&
                    pair.PairKind is not ("absorbed" or "unsupported") ?
                    "rule_verified" : "unknown", targets, missing)
            {
                SourceText = pair.SourceText
            };
        }).ToList() ?? [];
}
