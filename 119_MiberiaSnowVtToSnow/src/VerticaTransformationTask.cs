/*
 * Registers the Vertica source transformer, which builds a VtToSnowContext per source and names
 * the contract "Vt->Snow", the same name every replacer in this group is exported under.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.VtToSnow;

[Export("Vertica", typeof(ISnowConvertTask))]
public class VerticaTransformationTask : SourceTransformer<VtToSnowContext> 
{
    /// <summary>
    /// Null is passed as the base's last argument.
    /// </summary>
    [ImportingConstructor]
    public VerticaTransformationTask(TransformationVisitors transformationVisitors,
        [Import("Vertica")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider, null)
    {
    }

    protected override string Contract => "Vt->Snow";

    protected override VtToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
    {
        // Source and builder are ignored; only the inherited EWI calculator and location service
        // go into the new context, with null as its third argument.
        return new VtToSnowContext(EwiCalculator, LocationService, null);
    }
}
