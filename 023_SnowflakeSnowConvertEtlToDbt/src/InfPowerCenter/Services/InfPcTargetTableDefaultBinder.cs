using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Resolves a Target transformation's INFAPC target instance to its written
/// table and marks which unconnected NOT NULL columns have a convertible
/// table DEFAULT in that table's DDL.
/// </summary>
[Export(typeof(IInfPcTargetTableDefaultBinder))]
public class InfPcTargetTableDefaultBinder : IInfPcTargetTableDefaultBinder
{
    private readonly IEtlSchemaFallbackResolver schemaResolver;

    [ImportingConstructor]
    public InfPcTargetTableDefaultBinder(IEtlSchemaFallbackResolver schemaResolver)
    {
        this.schemaResolver = schemaResolver;
    }

    public void BindTableDefaults(
        TargetTransformation target,
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext)
    {
        var notNullColumns = target.UnconnectedColumns.Where(column => !column.IsNullable).ToList();
        // Only unconnected NOT NULL columns need a table default. Without a table name there is
        // nothing to look up.
        if (notNullColumns.Count == 0 || string.IsNullOrWhiteSpace(target.TableName))
        {
            return;
        }

        var writtenTable = ResolveWrittenTable(target.TableName, instance, projectionContext);
        if (writtenTable is null)
        {
            return;
        }

        var writtenColumns = writtenTable.Symbols.OfType<IColumnSymbol>().ToList();
        foreach (var column in notNullColumns)
        {
            var writtenColumn = writtenColumns.FirstOrDefault(candidate =>
                string.Equals(candidate.Name, column.Name, StringComparison.OrdinalIgnoreCase));
            // A column with no matching DDL column gets a null expression, so its flag is set from
            // IsConvertible(null) and any earlier value is overwritten.
            column.HasTableDefault = ConvertibleColumnDefaultVisitor.IsConvertible(writtenColumn?.DefaultExpressionValue);
        }
    }

    /// <summary>
    /// Resolves the DDL table the target writes to. A table-name override or
    /// a session target override for the instance leaves it unresolved; with
    /// no effective schema prefix the design-time table is looked up; with a
    /// prefix the table is looked up under that schema and database.
    /// Returns <c>null</c> when nothing resolves.
    /// </summary>
    private Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol? ResolveWrittenTable(
        string tableName,
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext)
    {
        // A table-name override means the design-time table is not what gets written, so DDL
        // defaults must not be bound from it.
        if (InfPcMappingSessionOverrideService.ResolveTargetTableNameOverride(instance.TableAttributes) is not null)
        {
            return null;
        }

        var instanceName = instance.Name.Value?.AsString()?.Trim();
        var containerName = projectionContext.PipelineContainer.GetName()?.Trim();
        var drivingSessions = new List<InfPcRecordedSession>();
        if (!string.IsNullOrEmpty(containerName))
        {
            drivingSessions = projectionContext.GetDrivingSessions(containerName).ToList();
        }

        // A session override routed to this target instance makes the written table unknown.
        if (!string.IsNullOrEmpty(instanceName) &&
            InfPcSessionOverrideLineage.EnumerateTargetOverrideEdges(
                drivingSessions,
                string.Empty,
                instanceName).Any())
        {
            return null;
        }

        var effectiveSchemaPrefix = InfPcMappingSessionOverrideService
            .ResolveEffectiveTargetSchemaPrefix(drivingSessions, instanceName, instance.TableAttributes);
        var schemaQualifier = InfPcNameUtilities.SplitTargetSchemaPrefix(effectiveSchemaPrefix);
        if (effectiveSchemaPrefix is null)
        {
            // Without a prefix, the unqualified lookup is tried first. After that, a table whose
            // name is unique across schemas is accepted.
            return schemaResolver.ResolveDdlTable(tableName, null)
                ?? schemaResolver.ResolveUniquelyNamedDdlTable(tableName);
        }

        // A prefix without a resolvable schema leaves the written table unknown.
        if (schemaQualifier.Schema is not { } targetSchema)
        {
            return null;
        }

        // The schema and table are joined with a dot and the database is passed separately, so a
        // prefix like "DB.SCH" looks up "SCH.table" in DB.
        return schemaResolver.ResolveDdlTable($"{targetSchema}.{tableName}", schemaQualifier.Database);
    }
}
