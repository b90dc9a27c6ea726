/*
 * Registers the DB2 preprocessing step under contract "DB2". Besides the services the other DB2
 * tasks receive, its constructor also takes a concurrent dictionary that maps strings to directed
 * graphs of strings, and passes it with the rest to SourcePreprocessor typed on
 * Db2ToSnowPreProcessContext.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using Zenletia.Common.Tools.Transform;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
  [Export("DB2", typeof(ISnowConvertTask))]
  public class Db2PreprocessTask : SourcePreprocessor<Db2ToSnowPreProcessContext>
  {
    [ImportingConstructor]
    public Db2PreprocessTask(
      TransformationVisitors transformationVisitors, 
      [Import("DB2")] ISqlSymbolTable symbolTable, 
      ITaskExecutionHandler taskExecutionHandler,
      ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
      IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
    {
    }
  }
}
