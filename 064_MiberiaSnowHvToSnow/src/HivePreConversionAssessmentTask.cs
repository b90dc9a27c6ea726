/*
 * Exports the "Hive" pre-conversion assessment task, whose only addition to the base is
 * CreateContext. Each source gets a new assessment context built on the given builder, a fresh
 * symbol resolver from the shared symbol table, and the source's locator token.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hive", typeof(ISnowConvertTask))]
public class HivePreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
{    
    [ImportingConstructor]
    public HivePreConversionAssessmentTask(TransformationVisitors transformationVisitors, [Import("Hive")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {

    }

    protected override PreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
    {
        // The resolver is cast explicitly, so a resolver that is not an IAnsiSymbolResolver throws
        // InvalidCastException here rather than yielding null.
        return new PreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(), null)
        {
            CurrentFileLocator = source.GetLocatorToken()
        };
    }
}
