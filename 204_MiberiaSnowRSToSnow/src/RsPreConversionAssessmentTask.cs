/*
 * Pre-conversion assessment for Redshift. For each source, CreateContext builds an
 * RsPreConversionAssessmentContext from the source builder and a newly created symbol resolver,
 * and records the source's locator token.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;
/// <summary>
/// Task implementing the pre-conversion assessment for Redshift.
/// </summary>
[Export("RedShift", typeof(ISnowConvertTask))]
public class RsPreConversionAssessmentTask : SourceAssessmentPreprocessor<RsPreConversionAssessmentContext>
{
    /// <summary>
    /// Forwards every injected dependency, including the "RedShift" symbol table, to the base
    /// preprocessor.
    /// </summary>
    [ImportingConstructor]
    public RsPreConversionAssessmentTask(TransformationVisitors transformationVisitors,
        [Import("RedShift")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable,
        taskExecutionHandler, configurationProvider)
    {
    }

    protected override RsPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder,
        int lineOffset = 0, int cellId = 0)
    {
        // The cast to IAnsiSymbolResolver throws if the symbol table creates a resolver of another
        // type.
        return new RsPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver())
        {
            CurrentFileLocator = source.GetLocatorToken(),
        };
    }
}
