/*
 * Binds the shared source preprocessor to GPToSnowPreProcessContext under the "Greenplum" task
 * export. The constructor forwards everything MEF injects to the base. This includes a
 * ConcurrentDictionary that maps strings to directed graphs, which is thread-safe to share.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(ISnowConvertTask))]
public class GreenPlumPreprocessTask : SourcePreprocessor<GPToSnowPreProcessContext>
{
    [ImportingConstructor]
    public GreenPlumPreprocessTask(TransformationVisitors transformationVisitors,
        [Import("Greenplum")]ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
        Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable,taskExecutionHandler, dependenciesGraph, configurationProvider)
    {
    }
    
}
