/*
 * Runs the shared source assessment preprocessing using GPPreConversionAssessmentContext. MEF
 * injects the "Greenplum" symbol table and the other services, which go straight to the base. The
 * base then calls CreateContext for each source, and that method builds a context from the builder
 * and a fresh resolver.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    [Export("Greenplum", typeof(ISnowConvertTask))]
    public class GreenPlumPreConversionAssessmentTask : SourceAssessmentPreprocessor<GPPreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public GreenPlumPreConversionAssessmentTask(
            TransformationVisitors transformationVisitors,
            [Import("Greenplum")]ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) 
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        protected override GPPreConversionAssessmentContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            // The resolver is cast to IAnsiSymbolResolver; if it does not implement that
            // interface, the cast throws InvalidCastException. The lineOffset and cellId arguments
            // are ignored.
            var context = new GPPreConversionAssessmentContext(builder, (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver());
            // Records the source's locator token so that this context is tied to the file it came
            // from.
            context.CurrentFileLocator = source.GetLocatorToken();

            return context;
        }
    }
}
