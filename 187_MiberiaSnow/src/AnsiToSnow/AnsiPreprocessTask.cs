/*
 * Runs the Ansi preprocessing step over an AnsiToSnowPreProcessContext and is exported under the
 * "Ansi" task contract. Besides the visitors, the "Ansi" symbol table, the handler and the
 * configuration provider, it receives the shared concurrent map of dependency graphs keyed by
 * string and hands it to the base preprocessor.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(ISnowConvertTask))]
public class AnsiPreprocessTask : SourcePreprocessor<AnsiToSnowPreProcessContext>
{
    [ImportingConstructor]
    public AnsiPreprocessTask(
        TransformationVisitors transformationVisitors,
        [Import("Ansi")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
        IAssessmentConfigurationProvider configurationProvider
    ) : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
    {
    }
}
