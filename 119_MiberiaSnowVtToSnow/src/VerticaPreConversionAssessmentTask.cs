/*
 * Plugs the common pre-conversion assessment step into Vertica processing; its one override builds
 * the per-source context that the base preprocessor uses while it walks a parsed source.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.VtToSnow;

[Export("Vertica", typeof(ISnowConvertTask))]
public class VerticaPreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
{
    [ImportingConstructor]
    public VerticaPreConversionAssessmentTask(TransformationVisitors transformationVisitors,
        [Import("Vertica")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }

    /// <summary>
    /// Builds a fresh context on each call, pairing the builder with a new resolver and the
    /// source's locator token so findings are tied to that file; lineOffset and cellId are accepted
    /// but not used.
    /// </summary>
    protected override PreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder,
        int lineOffset = 0, int cellId = 0)
    {
        // A direct cast: it throws InvalidCastException if the resolver the table creates does not
        // implement IAnsiSymbolResolver.
        var resolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver();
        var context = new PreConversionAssessmentContext(builder, resolver);
        context.CurrentFileLocator = source.GetLocatorToken();
        return context;
    }
}
