/*
 * Runs the Redshift-to-Snowflake transformation. Its Contract matches the "RS->Snow" export name
 * of the replacers in this document. Each source gets a fresh RSToSnowContext that carries the
 * procedures-with-transaction-control set shared by name with RedshiftPreprocessTask.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RedShift", typeof(ISnowConvertTask))]
public class RedshiftTransformationTask : SourceTransformer<RSToSnowContext>
{
    private readonly ConcurrentDictionary<string, byte> proceduresWithTransactionControlStatements;

    [ImportingConstructor]
    public RedshiftTransformationTask(TransformationVisitors transformationVisitors,
        [Import("RedShift")] ISqlSymbolTable symbolTable, 
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider,
        [Import("ProceduresWithTransactionControlStatements")] ConcurrentDictionary<string, byte> proceduresWithTransactionControlStatements) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
        this.proceduresWithTransactionControlStatements = proceduresWithTransactionControlStatements;
    }

    /// <summary>
    /// Must equal the "RS-&gt;Snow" name the replacers above are exported under.
    /// </summary>
    protected override string Contract => "RS->Snow";

    protected override RSToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
    {
        // The context gets the base task's EWI calculator and location service, with null as the
        // third argument. Only the shared procedures set is set beyond that.
        return new RSToSnowContext(EwiCalculator, LocationService, null)
        {
            ProceduresWithTransactionControlStatements = proceduresWithTransactionControlStatements,
        };
    }
}
