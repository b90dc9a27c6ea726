/*
 * Builds variable seeds for a mapping's location overrides from the current session. Each instance
 * that metadata.ShouldVarify accepts is resolved through the location resolver. Its schema, its
 * table and, when it has a connection override, its database are bound through the parameter
 * binder and added in that order. Connection overrides whose database resolves to YOUR_DB are
 * collected for reporting.
 */
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

[Export(typeof(IInfPcSessionLocationSeedApplier))]
public sealed class InfPcSessionLocationSeedApplier : IInfPcSessionLocationSeedApplier
{
    private readonly IInfPcSessionLocationOverrideResolver resolver;
    private readonly IInfPcSessionLocationParameterBinder parameterBinder;

    [ImportingConstructor]
    public InfPcSessionLocationSeedApplier(
        IInfPcSessionLocationOverrideResolver resolver,
        IInfPcSessionLocationParameterBinder parameterBinder)
    {
        this.resolver = resolver;
        this.parameterBinder = parameterBinder;
    }

    public SessionLocationSeedResult Apply(MappingLocationOverrideMetadata metadata, InfPcSession session, InfPcMappingRecord mapping, string? bindingDatabase)
    {
        var seeds = new List<SessionLocationSeed>();
        var unmappedOverrides = new List<string>();

        foreach (var instance in metadata.Instances)
        {
            if (!metadata.ShouldVarify(instance))
            {
                continue;
            }

            var resolution = resolver.ResolveCurrentSession(session, mapping, instance);
            // A null part adds no seed, so an instance contributes between zero and three seeds.
            if (resolution.Schema is not null)
            {
                seeds.Add(new SessionLocationSeed(instance.SchemaVarKey, parameterBinder.Bind(resolution.Schema)));
            }

            if (resolution.Table is not null)
            {
                seeds.Add(new SessionLocationSeed(instance.TableVarKey, parameterBinder.Bind(resolution.Table)));
            }

            if (instance.HasConnectionOverride)
            {
                // The database seed is added even when it resolves to YOUR_DB. That case is also
                // recorded below, but only when the instance has a ConnectionDisplay.
                var resolvedDatabase = DbtProjectGenerator.ResolveDbDefault(instance, bindingDatabase);
                seeds.Add(new SessionLocationSeed(instance.DbVarKey, parameterBinder.Bind(resolvedDatabase)));

                if (instance.ConnectionDisplay is not null && string.Equals(resolvedDatabase, "YOUR_DB", System.StringComparison.Ordinal))
                {
                    unmappedOverrides.Add(instance.ConnectionDisplay);
                }
            }
        }

        // Null rather than an empty info object means no override resolved to YOUR_DB.
        var unmappedInfo = unmappedOverrides.Count > 0
            ? new SessionConnectionOverrideInfo(unmappedOverrides)
            : null;

        return new SessionLocationSeedResult(seeds, unmappedInfo);
    }
}
