/*
 * Turns one Informatica mapping into a direct-copy plan through two gates. The mapping must first
 * resolve as an identity-passthrough shape, and its source definition must then yield a flat-file
 * read plan with a stage read; if either fails, the result is null. Only after both does it
 * resolve the target database and schema and pack them into the record.
 */
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;

#pragma warning disable CA1050
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services
{
    /// <summary>
    /// Builds the <see cref="InfPcDirectCopyPlan"/> for one Informatica mapping, or returns
    /// <c>null</c> when no direct-copy replacement applies (shape not recognized, stage read
    /// not viable, or target connection unresolvable).
    /// </summary>
    internal static class InfPcDirectCopyPlanExtractor
    {
        public static InfPcDirectCopyPlan? Extract(
            string repositoryName,
            InfPcFolder folder,
            InfPcMapping mapping,
            IReadOnlyDictionary<string, (string Database, string Schema)> connectionMappings)
        {
            if (!InfPcIdentityPassthroughShape.TryResolve(folder, mapping, out var resolved))
            {
                return null;
            }

            var readPlan = InfPcFlatFileReadPlan.For(
                InfPcFlatFileSourceConfigurator.BuildFromSourceDefinition(resolved.Source, folder.Name.Value.AsString()),
                mapping.Name.Value.AsString(),
                folder.Name.Value.AsString());

            // Without a stage read there is nothing for the COPY INTO subquery to select from.
            if (readPlan is null || !readPlan.HasStageRead)
            {
                return null;
            }

            var (database, schema) = InfPcIdentityPassthroughShape.ResolveConnection(
                resolved.TargetInstance,
                connectionMappings);

            // The target table name comes from the target definition rather than the target
            // instance.
            return new InfPcDirectCopyPlan(
                repositoryName,
                folder.Name.Value.AsString(),
                mapping.Name.Value.AsString(),
                resolved.SourceDefinitionName,
                resolved.SourceInstance.GetName(),
                database,
                schema,
                resolved.TargetDefinitionName,
                readPlan,
                resolved.Columns);
        }
    }
}
