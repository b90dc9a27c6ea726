/*
 * Returns the first definition, in list order, whose "Namespace::Name" or bare Name equals the
 * trimmed reference, ignoring case. A null or blank reference gives null.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Resolves SSIS variable references either by their qualified Namespace::Name form or by their bare name.
/// </summary>
public static class SsisVariableLookup
{
    public static EtlVariableDefinition? Find(IReadOnlyList<EtlVariableDefinition> definitions, string? reference)
    {
        if (string.IsNullOrWhiteSpace(reference))
        {
            return null;
        }

        var normalized = reference.Trim();
        foreach (var definition in definitions)
        {
            // Both forms are tried for each definition: "User::Count" matches namespace User with
            // name Count, and "count" matches by name alone.
            if (string.Equals(definition.Namespace + "::" + definition.Name, normalized, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(definition.Name, normalized, StringComparison.OrdinalIgnoreCase))
            {
                return definition;
            }
        }

        return null;
    }
}
