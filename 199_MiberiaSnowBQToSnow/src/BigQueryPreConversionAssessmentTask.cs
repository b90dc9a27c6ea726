using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.BQ.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Task for performing a pre-conversion assessment of the source code.
/// Note that this task only performs a pre-conversion assessment and does not generate a transformation context.
/// </summary>
[Export("BigQuery", typeof(ISnowConvertTask))]
public class BigQueryPreConversionAssessmentTask : SourceAssessmentPreprocessor<BQPreConversionAssessmentContext>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BigQueryPreConversionAssessmentTask"/> class.
    /// </summary>
    /// <param name="transformationVisitors">The transformation visitors used for processing the source code.</param>
    /// <param name="symbolTable">The <see cref="ISqlSymbolTable"/> to resolve the symbols.</param>
    /// <param name="taskExecutionHandler">The task execution handler.</param>
    /// <param name="configurationProvider">The assessment configuration provider.</param>
    [ImportingConstructor]
    public BigQueryPreConversionAssessmentTask(
        TransformationVisitors transformationVisitors,
        [Import("BigQuery")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider) { }

    /// <summary>
    /// Builds the assessment context for one source. The symbol table is cast through ISymbolTable
    /// to get a resolver, and that result is cast to IAnsiSymbolResolver, so a table that yields
    /// another resolver type throws InvalidCastException here.
    /// </summary>
    protected override BQPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
    {
        // No configuration provider is passed to the context, even though this task receives one.
        // The locator token ties findings to the current file.
        return new BQPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver())
        {
            Mappings = new BQMappings(),
            CurrentFileLocator = source.GetLocatorToken()
        };
    }
}
