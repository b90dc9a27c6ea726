/*
 * Registers the Databricks pre-conversion assessment pass as a task and supplies the context that
 * the SourceAssessmentPreprocessor base works with. For each source it builds a
 * PreConversionAssessmentContext on the given builder, with a fresh resolver from the Databricks
 * symbol table and the source's locator token as the current file.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Tasks;
using Miberia.Databricks.SymbolTable;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(ISnowConvertTask))]
    public class DbxPreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public DbxPreConversionAssessmentTask(
                TransformationVisitors transformationVisitors,
                [Import("Databricks")] ISqlSymbolTable symbolTable,
                ITaskExecutionHandler taskExecutionHandler,
                IAssessmentConfigurationProvider configurationProvider
            )
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }


        protected override PreConversionAssessmentContext CreateContext(
        AstSource source,
        ref AstSourceBuilder builder,
        int lineOffset = 0, int cellId = 0)
        {
            // The resolver is cast to IAnsiSymbolResolver, so the cast throws if the symbol table
            // creates any other kind; lineOffset and cellId are not used.
            return new PreConversionAssessmentContext(builder,
                (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(),
                null)
            { CurrentFileLocator = source.GetLocatorToken() };
        }
    }

}
