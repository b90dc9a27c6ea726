/*
 * Turns a mining component into the definition it names. A component that is not a reference comes
 * back unchanged, while a reference with no name or no match yields null.
 */
using System;

using Zenletia.Common.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

public static class EtlMiningDefinitions
{
    public static ICompound Resolve(IEtlMiningComponent component, IEtlMiningContext context)
    {
        if (component is not IEtlMiningDefinitionReference reference) return component;
        var name = reference.GetMiningDefinitionName();
        if (string.IsNullOrEmpty(name)) return null;
        // Scopes are searched in enumeration order, and the first name match, ignoring case, is
        // returned.
        foreach (var scope in context.DefinitionScopes)
            foreach (var definition in scope.GetMiningDefinitions())
                if (string.Equals(definition.GetMiningDefinitionName(), name, StringComparison.OrdinalIgnoreCase))
                    return definition;
        return null;
    }
}
