/*
 * Plugs a full semantic analysis step into the DB2 task set. The class is exported under contract
 * "DB2" as an ISnowConvertTask. Its importing constructor takes the DB2-tagged symbol table plus
 * three other services and hands all four unchanged to FullSemanticAnalyzer, typed on
 * Db2SymbolLoaderContext.
 */
using Miberia.DB2.Loader;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
  [Export("DB2", typeof(ISnowConvertTask))]
  public class Db2FullSemanticAnalysisTask : FullSemanticAnalyzer<Db2SymbolLoaderContext>
  {
    [ImportingConstructor]
    public Db2FullSemanticAnalysisTask(
      TransformationVisitors transformationVisitors,
      [Import("DB2")] Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable symbolTable,
      ITaskExecutionHandler taskExecutionHandler,
      IAssessmentConfigurationProvider configurationProvider )
      : base( transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider )
    {
    }
  }
}
