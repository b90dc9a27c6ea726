/*
 * Runs the shared source transformation for the "GP->Snow" contract, using GPToSnowContext. MEF
 * supplies the "Greenplum" symbol table and the other services, which go straight to the base.
 * CreateContext makes a new context for each source.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.GP.Loader;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.GPToSnow;

[Export("Greenplum", typeof(ISnowConvertTask))]
public class GreenPlumTransformationTask : SourceTransformer<GPToSnowContext>
{
    [ImportingConstructor]
    public GreenPlumTransformationTask(TransformationVisitors transformationVisitors,
        [Import("Greenplum")]ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        Miberia.Snow.Assessment.IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }

    /// <summary>
    /// Matches the Export contract string used by GPsUnitReplacer and
    /// GPSelectClockTimestampReplacer.
    /// </summary>
    protected override string Contract => "GP->Snow";
    
    /// <summary>
    /// Builds the context only from the base's EwiCalculator and LocationService, passing null as
    /// the third argument; the source and builder are not read.
    /// </summary>
    protected override GPToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        => new(EwiCalculator, LocationService, null);
}
