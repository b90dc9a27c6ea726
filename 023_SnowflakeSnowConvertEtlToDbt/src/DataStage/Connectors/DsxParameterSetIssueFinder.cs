/*
 * Turns the dotted keys a job uses into issues checked against a parameter-set map. A key without
 * a dot is ignored. A missing set is reported once per name and ends the checks for that key. A
 * known set that is listed as conflicting is reported once. A field the resolver cannot find is
 * reported for every occurrence, so a repeated key produces repeated entries.
 */
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

public static class DsxParameterSetIssueFinder
{
    public static IReadOnlyList<(IssueName IssueName, string Item)> Find(
        IEnumerable<string> usedKeys,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets,
        IReadOnlySet<string> conflictingSets)
    {
        var issues = new List<(IssueName, string)>();
        var emittedSet = new HashSet<string>(StringComparer.Ordinal);
        var emittedConfl = new HashSet<string>(StringComparer.Ordinal);

        foreach (var key in usedKeys)
        {
            var dot = key.IndexOf('.');
            if (dot < 0)
            {
                continue;
            }

            // The set name is the text before the first dot, so "Conn.User" gives "Conn" and
            // "A.B.C" gives "A".
            var setName = key[..dot];
            if (!parameterSets.ContainsKey(setName))
            {
                if (emittedSet.Add(setName))
                {
                    issues.Add((IssueName.ParameterSetNotFound, setName));
                }

                continue;
            }

            if (conflictingSets.Contains(setName) && emittedConfl.Add(setName))
            {
                issues.Add((IssueName.ParameterSetConflict, setName));
            }

            if (DsxJobParameterResolver.ResolveSetFieldValue(parameterSets, key) is null)
            {
                issues.Add((IssueName.ParameterSetFieldNotFound, key));
            }
        }

        return issues;
    }
}
