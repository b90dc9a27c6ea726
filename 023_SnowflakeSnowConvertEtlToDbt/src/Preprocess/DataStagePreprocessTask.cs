/*
 * Preprocesses DataStage files without running any visitors. It registers the connector dialects
 * with the shared dialect collector. For DsxSource input it then builds a parameter-set registry
 * from the unit's top-level elements, stores it under the item name and records which parameter
 * sets the file uses. It returns a builder over the source.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Context;
using Services.Interfaces;
using Miberia.Snow.Common;
using SnowConvert.EtlToDbt.Configuration;
using SnowConvert.EtlToDbt.DataStage.Connectors;
using Services.Dialects;

[Export(typeof(IEtlPreprocessTask))]
public class DataStagePreprocessTask : IEtlPreprocessTask
{
    private readonly IEtlDialectCollectorService dialectCollector;
    private readonly OdbcDialectMappingData odbcMapping;
    private readonly IDsxProjectParameterSetRegistry parameterSetRegistry;

    [ImportingConstructor]
    public DataStagePreprocessTask(
        IEtlDialectCollectorService dialectCollector,
        IDsxProjectParameterSetRegistry parameterSetRegistry,
        [Import("OdbcDialectMappingData", AllowDefault = true)]
        OdbcDialectMappingData? odbcMapping = null)
    {
        this.dialectCollector = dialectCollector;
        this.parameterSetRegistry = parameterSetRegistry;
        // May be null, because the import allows a default when no export named
        // OdbcDialectMappingData exists.
        this.odbcMapping = odbcMapping;
    }

    public string SourceType => "DsxSource";

    public AstSourceBuilder Preprocess(IAstSource source)
    {
        // Dialects are registered on every call, once per source file, whether or not the source
        // is DSX.
        foreach (var dialect in DsxConnectorDialects.AllDialectsIncluding(odbcMapping))
        {
            dialectCollector.RegisterDialect(dialect);
        }

        if (source is Snowflake.SnowConvert.Dsx.AST.DsxSource dsxSource)
        {
            var registry = DsxJobParameterResolver.BuildParameterSetRegistry(dsxSource.Unit.TopLevelElements);
            parameterSetRegistry.Register(dsxSource.GetItemName(), registry);
            DsxJobParameterSetUsageRegistrar.Register(parameterSetRegistry, dsxSource);
        }

        return ((AstSource)source).ToBuilder();
    }
}
