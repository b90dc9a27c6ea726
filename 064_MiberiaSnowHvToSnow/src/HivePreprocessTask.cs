/*
 * Exports the "Hive" preprocessing task over HvToSnowPreProcessContext and adds no members of its
 * own. The constructor also takes a ConcurrentDictionary of directed graphs keyed by string, and
 * hands it with the other injected services to SourcePreprocessor.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Collections.Concurrent;

namespace Miberia.Snow.HvToSnow;

[Export("Hive", typeof(ISnowConvertTask))]
public class HivePreprocessTask : SourcePreprocessor<HvToSnowPreProcessContext>
{    
    [ImportingConstructor]
    public HivePreprocessTask(TransformationVisitors transformationVisitors, [Import("Hive")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph, IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
    {

    }
}
