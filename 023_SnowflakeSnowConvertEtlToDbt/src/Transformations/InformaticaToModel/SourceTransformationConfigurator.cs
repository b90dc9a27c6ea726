/*
 * Maps a PowerCenter instance of type Source Definition to a Source model. The model gets its
 * schema, table name, columns, database type, dialect and connection name from the source
 * definition found by the lookup service. A connection mapping, loaded once in the constructor and
 * looked up by the definition's DBD name, can replace the database and schema. When the lookup
 * returns no definition, only the base defaults are set.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

using System.ComponentModel.Composition;
using Context;
using EtlToDbt.Models;
using EtlToDbt.Models.Columns;
using EtlToDbt.Services.Dialects;
using EtlToDbt.Services.Interfaces;
using EtlToDbt.Utils;
using InfPc.AST;
using InfPowerCenter;
using Transformations.Common;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class SourceTransformationConfigurator :
    BaseInformaticaPowerCenterConfigurator,
    ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    private readonly IEtlDialectCollectorService dialectCollector;
    /// <summary>
    /// Filled once from the loader at construction; each entry gives the database and schema to use
    /// for a connection name.
    /// </summary>
    private readonly IReadOnlyDictionary<string, (string database, string schema)> connectionMappings;

    [ImportingConstructor]
    public SourceTransformationConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory, IEtlDialectCollectorService dialectCollector, IInfPcConnectionMappingsLoader connectionMappingsLoader)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.dialectCollector = dialectCollector;
        this.connectionMappings = connectionMappingsLoader.Result.Mappings;
    }
    public bool IsApplicable(InfPcInstanceElement instance, InformaticaProjectionContext context)
    {
        return instance.TransformationType.Value?.Value.AsString() == "Source Definition";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public Models.Transformation CreateAndConfigure(InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext)
    {
        Models.Transformation sourceTransformation = new Source();

        SetupDefaultProperties(instance, sourceTransformation, projectionContext);
        var lookupService = powrmartLookupServiceFactory.Create(projectionContext);

        var source = (Source)sourceTransformation;
        var sourceDefinition = lookupService.GetSourceDefinition(instance);
        if (sourceDefinition != null)
        {
            // The owner name is only the first choice for schema, empty when missing; a connection
            // mapping below overwrites it.
            source.Schema = sourceDefinition.OwnerName.Value?.Value.AsString() ?? string.Empty;
            source.TableName = sourceDefinition.Name.Value.AsString()?.Trim();
            source.Columns = sourceDefinition.SourceFields.Select(CreateColumnFromSourceField).ToList();

            var databaseType = sourceDefinition.DatabaseType.Value.AsString();
            source.DatabaseType = databaseType;

            var connectionName = sourceDefinition.DbdName.Value?.Value.AsString();
            // The dialect is chosen from the database type and the definition's DBD name, not the
            // instance's.
            source.Dialect = dialectCollector.MapDatabaseTypeToDialect(databaseType, connectionName);

            // The instance's DBD name is preferred here, but the mapping lookup below uses the
            // definition's name. For example, an instance name A and a definition name B give
            // ConnectionName A, with the mapping still looked up under B.
            source.ConnectionName = instance.DbdName.Value?.Value.AsString() ?? connectionName;
            if (!string.IsNullOrEmpty(connectionName) && connectionMappings.TryGetValue(connectionName, out var mapping))
            {
                source.Database = mapping.database;
                source.Schema = mapping.schema;
            }

            // InputColumns refers to the same list object as Columns.
            source.InputColumns = source.Columns;
        }

        return sourceTransformation;
    }

    /// <summary>
    /// A missing data type falls back to DefaultDataType, and precision and scale go through
    /// ParseIntOrZero. The raw key type is kept alongside the IsPrimaryKey flag derived from it.
    /// </summary>
    private static Column CreateColumnFromSourceField(InfPcSourceField field)
    {
        var keyType = field.KeyType.Value?.Value.AsString();
        var isPrimary = InfPcKeyType.IsPrimary(keyType);

        return new Column
        {
            Name = field.Name.Value.AsString(),
            DataType = field.DataType.Value?.Value.AsString() ?? DefaultDataType,
            Precision = InformaticaProjectionHelper.ParseIntOrZero(field.Precision.Value?.Value.AsString()),
            Scale = InformaticaProjectionHelper.ParseIntOrZero(field.Scale.Value?.Value.AsString()),
            KeyType = keyType,
            ReferencedTable = field.ReferencedTable.Value?.Value.AsString(),
            ReferencedField = field.ReferencedField.Value?.Value.AsString(),
            IsPrimaryKey = isPrimary
        };
    }
}
