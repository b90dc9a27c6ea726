/*
 * Turns a mapping that resolves to the identity/passthrough shape into a relational INSERT ...
 * SELECT plan. A mapping that does not resolve, or whose source is a flat file, yields null. The
 * source schema comes from the source definition's trimmed owner name, and both connection names
 * come from the instances' trimmed DBD names. Both database fields and the target schema are left
 * null, so the plan's default table names carry only the schema and table set here.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Extracts an ordered relational-to-relational INSERT ... SELECT plan from a supported SQ/TL identity/passthrough mapping.
/// </summary>
internal static class InfPcRelationalInsertSelectPlanExtractor
{
    public static InfPcRelationalInsertSelectPlan? Extract(
        string repositoryName,
        InfPcFolder folder,
        InfPcMapping mapping,
        IReadOnlyDictionary<string, (string? Database, string? Schema)> connectionMappings)
    {
        // Two separate flat-file tests apply, the instance/definition check and the definition's
        // own FlatFile value; either one excludes the mapping.
        if (!InfPcIdentityPassthroughShape.TryResolve(folder, mapping, out var resolved) ||
            InfPcIdentityPassthroughShape.IsFlatFileSource(resolved.SourceInstance, resolved.Source) ||
            resolved.Source.FlatFile.HasValue)
        {
            return null;
        }

        var targetConnection = InfPcIdentityPassthroughShape.ResolveConnection(resolved.TargetInstance, connectionMappings);
        var sourceConnection = InfPcIdentityPassthroughShape.ResolveConnection(resolved.SourceInstance, connectionMappings);
        // An absent, empty or whitespace owner becomes a null schema rather than an empty one; for
        // example "  " trims to "" and then maps to null.
        var sourceOwner = resolved.Source.OwnerName.HasValue
            ? resolved.Source.OwnerName!.Value.Value.AsString()?.Trim()
            : null;
        var sourceSchema = !string.IsNullOrWhiteSpace(sourceOwner) ? sourceOwner! : null;

        return new InfPcRelationalInsertSelectPlan(
            repositoryName,
            folder.Name.Value.AsString(),
            mapping.Name.Value.AsString(),
            SourceConnectionName: resolved.SourceInstance.DbdName.Value?.Value.AsString()?.Trim(),
            SourceDatabase: null,
            SourceSchema: sourceSchema,
            SourceTableName: resolved.SourceDefinitionName,
            TargetConnectionName: resolved.TargetInstance.DbdName.Value?.Value.AsString()?.Trim(),
            TargetDatabase: null,
            TargetSchema: null,
            TargetTableName: resolved.TargetDefinitionName,
            Columns: resolved.Columns);
    }
}
