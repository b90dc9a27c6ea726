/*
 * Registers the preprocessing task under the "PostgreSQL" contract and binds SourcePreprocessor to
 * PgToSnowPreProcessContext. The imported dependency graph, a concurrent dictionary of directed
 * string graphs keyed by string, is passed to the base together with the symbol table, the
 * execution handler and the configuration.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.PgToSnow;

[Export("PostgreSQL", typeof(ISnowConvertTask))]
[method: ImportingConstructor]
public class PostgreSqlPreprocessTask(
    TransformationVisitors transformationVisitors,
    [Import("PostgreSQL")] ISqlSymbolTable symbolTable,
    ITaskExecutionHandler taskExecutionHandler,
    ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
    IAssessmentConfigurationProvider configurationProvider)
    : SourcePreprocessor<PgToSnowPreProcessContext>(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider);
