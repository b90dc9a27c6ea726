/*
 * Registers the transformation task under the "PostgreSQL" contract and binds SourceTransformer to
 * PgToSnowContext, creating one context per source.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.PgToSnow;

[Export("PostgreSQL", typeof(ISnowConvertTask))]
[method: ImportingConstructor]
public class PostgreSqlTransformationTask(
    TransformationVisitors transformationVisitors,
    [Import("PostgreSQL")] ISqlSymbolTable symbolTable,
    ITaskExecutionHandler taskExecutionHandler,
    IAssessmentConfigurationProvider configurationProvider)
    : SourceTransformer<PgToSnowContext>(
        transformationVisitors,
        symbolTable,
        taskExecutionHandler,
        configurationProvider)
{
    /// <summary>
    /// This string equals the Export name "Pg-&gt;Snow" that the replacers here, such as
    /// PgSelectIntoReplacer, are registered under.
    /// </summary>
    protected override string Contract { get; } = "Pg->Snow";

    /// <summary>
    /// source and builder are not used. The context takes the base's EwiCalculator and
    /// LocationService, with null as its third argument.
    /// </summary>
    protected override PgToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        => new(EwiCalculator, LocationService, null);
}
