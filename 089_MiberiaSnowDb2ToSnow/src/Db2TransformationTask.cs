/*
 * Drives the DB2 to Snowflake tree rewrite. The task is exported under contract "DB2", and its
 * Contract string "Db2->Snow" matches the export name of the replacer delegates in this set.
 * CreateContext gives each call a new Db2ToSnowContext built from the base class's EwiCalculator
 * and LocationService, with null as the third argument.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("DB2", typeof(ISnowConvertTask))]
public class Db2TransformationTask : SourceTransformer<Db2ToSnowContext>
{
    [ImportingConstructor]
    public Db2TransformationTask(
        TransformationVisitors transformationVisitors,
        [Import("DB2")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }

    protected override string Contract => "Db2->Snow";

    protected override Db2ToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        => new Db2ToSnowContext(EwiCalculator, LocationService, null);
}
