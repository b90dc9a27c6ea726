/*
 * Exposes the common lineage task to the composition container as a Vertica task, with no
 * behaviour of its own.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.VtToSnow;

[Export("Vertica", typeof(ISnowConvertTask))]
public class VerticaLineageTask : LineageTask
{
    /// <summary>
    /// All dependencies come from composition; the symbol table must be the one exported as
    /// "Vertica", and each part is handed to the base as is.
    /// </summary>
    [ImportingConstructor]
    public VerticaLineageTask(TransformationVisitors transformationVisitors,
        [Import("Vertica")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
