/*
 * Registers a transformation task for MEF under the "BigQuery" export name and gives it the
 * "BQ->Snow" contract, the same name under which AST delegates such as
 * BQUpdateSetToArrayColumnReplacer are exported. For each source it creates a new BQToSnowContext
 * from the inherited EwiCalculator and LocationService, passing null as the third constructor
 * argument.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.BQToSnow;

[Export("BigQuery", typeof(ISnowConvertTask))]
public class BigQueryTransformationTask : SourceTransformer<BQToSnowContext>
{
    [ImportingConstructor]
    public BigQueryTransformationTask(
      TransformationVisitors transformationVisitors,
      [Import("BigQuery")] ISqlSymbolTable symbolTable,
      ITaskExecutionHandler taskExecutionHandler,
      IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }

    protected override string Contract => "BQ->Snow";

    protected override BQToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
    {
        return new BQToSnowContext(
            EwiCalculator,
            LocationService,
            null);
    }
}
